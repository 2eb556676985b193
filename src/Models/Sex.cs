/*
 * Guest sex; Indefined is the zero value, so an unset field holds it.
 */
namespace Calrevel.Iiko.Pos.Models
{
    public enum Sex
    {
        Indefined = 0,

        Male = 1,

        Female = 2,
    }
}
