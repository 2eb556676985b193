/*
 * Command-line sample that builds an IikoPosClientBuilder from the server, port, login and
 * password arguments. It runs one named job against a payment or guest client and prints the
 * result as indented JSON. Exit code 2 means too few arguments, 0 success, and 1 that the job
 * threw.
 */
using System;
using Calrevel.Iiko.Pos;
using Calrevel.Iiko.Pos.Enums;
using Calrevel.Iiko.Pos.Models;
using Newtonsoft.Json;
using Serilog;

namespace Calrevel.Iiko.Pos.Example
{
    /// <summary>
    /// The library's example: builds the clients for one POS server and runs one job.
    /// Usage: SERVER PORT LOGIN PASSWORD payments|category ORDER_ID | limit ORDER_ID WALLET_ID
    ///        | wallets CREDENTIAL | balance CREDENTIAL WALLET_ID
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Six arguments are the minimum for every job. With only six, limit and balance fail
            // on args[6] inside the try block, so a missing wallet id ends with exit code 1, not
            // 2.
            if (args.Length < 6)
            {
                Console.Error.WriteLine("Usage: SERVER PORT LOGIN PASSWORD JOB ARG [WALLET_ID]; jobs: payments, limit, category, wallets, balance");
                return 2;
            }

            var logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();
            // int.Parse runs before the try block, so a non-numeric port ends the process with an
            // unhandled FormatException instead of exit code 1.
            var builder = new IikoPosClientBuilder()
                .SetAuthenticateData(new IikoPosAuthenticateData
                {
                    Server   = args[0],
                    Port     = int.Parse(args[1]),
                    Login    = args[2],
                    Password = args[3],
                })
                .SetLogger(logger);

            try
            {
                // payments and wallets print only the Data part of the response, and the other
                // jobs print the call's result as it is. An unknown job throws inside the switch
                // and is reported like any other failure.
                object result = args[4] switch
                {
                    "payments" => builder.GetPaymentClient().GetPayments(Guid.Parse(args[5]), DiscountsMode.Default).Data,
                    "limit"    => builder.GetPaymentClient().GetPaymentLimit(Guid.Parse(args[5]), Guid.Parse(args[6])),
                    "category" => builder.GetPaymentClient().GetGuestCategoryDescription(Guid.Parse(args[5])),
                    "wallets"  => builder.GetGuestClient().GetWallets(args[5], SearchScopeMode.Default).Data,
                    "balance"  => builder.GetGuestClient().GetBalance(args[5], SearchScopeMode.Default, Guid.Parse(args[6])),
                    _          => throw new ArgumentException($"Unknown job '{args[4]}'."),
                };
                Console.WriteLine(JsonConvert.SerializeObject(result, Formatting.Indented));
                return 0;
            }
            catch (Exception ex)
            {
                // The error goes to standard output, not standard error, prefixed by the exception
                // type's short name.
                Console.WriteLine($"{ex.GetType().Name}: {ex.Message}");
                return 1;
            }
        }
    }
}
