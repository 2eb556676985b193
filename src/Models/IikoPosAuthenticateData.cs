/*
 * Connection settings the builder passes to each client it creates; Port may be null.
 */
namespace Calrevel.Iiko.Pos.Models
{
    public class IikoPosAuthenticateData
    {
        public string Login    { get; set; }
        public string Password { get; set; }
        public string Server   { get; set; }
        public int?   Port     { get; set; }
    }
}
