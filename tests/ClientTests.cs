/*
 * xUnit tests that drive the library's builder, payment client and guest client against the stub
 * POS server run by PosStubFixture. They check parsed results, the exceptions for missing orders,
 * wallets and limits, login behaviour and what gets logged. Data holds the ids that the stub's
 * data file must contain. All classes are in the "pos" collection, so they share one fixture and
 * run one at a time. The login tests clear the process-wide token cache first, because other tests
 * leave a token behind.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Security.Authentication;
using Calrevel.Iiko.Pos.Enums;
using Calrevel.Iiko.Pos.Exceptions;
using Serilog;
using Serilog.Events;
using Xunit;

namespace Calrevel.Iiko.Pos.Tests
{
    /// <summary>Ids of the stand-in's data file, stubs/data.json.</summary>
    internal static class Data
    {
        /// <summary>
        /// These values must match keys in the stub's data file: orders are looked up by orderId
        /// and guests by credential, so a mismatch turns into a not-found answer from the stub.
        /// </summary>
        public static readonly Guid Order = Guid.Parse("11111111-1111-1111-1111-111111111111");
        public static readonly Guid OrderWithoutInfos = Guid.Parse("22222222-2222-2222-2222-222222222222");
        public static readonly Guid WalletWithTwoLimits = Guid.Parse("aaaaaaaa-0000-0000-0000-000000000001");
        public static readonly Guid WalletWithoutLimit = Guid.Parse("aaaaaaaa-0000-0000-0000-000000000002");
        public static readonly Guid UnknownWallet = Guid.Parse("aaaaaaaa-0000-0000-0000-000000000009");
        public const string Guest = "+79001234567";
        public const string GuestWithoutWallets = "+79007654321";
    }

    [Collection("pos")]
    public class BuilderTests
    {
        [Fact]
        public void GetWithoutAuthenticateDataOrLoggerThrows()
        {
            // Each builder lacks exactly one of the two settings, and the test expects both Get
            // methods to refuse either builder with ArgumentNullException.
            var withoutData = new IikoPosClientBuilder().SetLogger(new LoggerConfiguration().CreateLogger());
            var withoutLogger = new IikoPosClientBuilder().SetAuthenticateData(new Models.IikoPosAuthenticateData { Server = "127.0.0.1" });

            Assert.Throws<ArgumentNullException>(() => withoutData.GetPaymentClient());
            Assert.Throws<ArgumentNullException>(() => withoutData.GetGuestClient());
            Assert.Throws<ArgumentNullException>(() => withoutLogger.GetPaymentClient());
            Assert.Throws<ArgumentNullException>(() => withoutLogger.GetGuestClient());
        }
    }

    [Collection("pos")]
    public class LoginTests
    {
        private readonly PosStubFixture _pos;

        public LoginTests(PosStubFixture pos) => _pos = pos;

        [Fact]
        public void OneLoginServesEveryClientOfTheServerAndThePasswordIsNotLogged()
        {
            // Clearing first matters, because a token left by an earlier test would let even the
            // first login here be skipped.
            PosStubFixture.ClearToken();
            var sink = new CollectingSink();

            _pos.Builder(sink.Logger()).GetPaymentClient().GetPayments(Data.Order, DiscountsMode.Default);
            // The shared token spares a second login, so a wrong password goes unnoticed here...
            _pos.Builder(sink.Logger(), "wrong").GetGuestClient().GetWallets(Data.Guest, SearchScopeMode.Default);
            // ...but another server name logs in for a token of its own.
            var otherServer = _pos.Builder(sink.Logger(), "wrong", "localhost").GetPaymentClient();
            // The other server name reaches the same stub, so this time the wrong password is
            // actually sent and rejected.
            Assert.Throws<AuthenticationException>(() => otherServer.GetPayments(Data.Order, DiscountsMode.Default));

            // The sink is shared by all three clients, so this checks the rendered text of every
            // event they wrote.
            Assert.DoesNotContain(sink.Events, e => e.RenderMessage().Contains(PosStubFixture.Password));
        }

        [Fact]
        public void WrongPasswordThrowsAuthenticationException()
        {
            PosStubFixture.ClearToken();
            var sink = new CollectingSink();
            var client = _pos.Builder(sink.Logger(), "wrong").GetPaymentClient();

            var ex = Assert.Throws<AuthenticationException>(() => client.GetPayments(Data.Order, DiscountsMode.Default));

            Assert.Equal("Wrong pos user name or password.", ex.Message);
            // This matches the raw template text, so a change to the warning wording or to the
            // Login placeholder name breaks the test.
            Assert.Contains(sink.Events, e => e.Level == LogEventLevel.Warning && e.MessageTemplate.Text == "Wrong user name {Login} or password");
        }
    }

    [Collection("pos")]
    public class PaymentClientTests
    {
        private readonly Interfaces.IPaymentClient _client;

        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets a freshly built
        /// client while sharing the one fixture server.
        /// </summary>
        public PaymentClientTests(PosStubFixture pos) => _client = pos.Builder(new LoggerConfiguration().CreateLogger()).GetPaymentClient();

        [Fact]
        public void GetPaymentsReadsTheOrder()
        {
            var data = _client.GetPayments(Data.Order, DiscountsMode.Default).Data;

            // These counts and the name come straight from the order's entry in the stub data, so
            // they must change together with that file.
            Assert.Equal(4, data.Infos.Count);
            Assert.Equal(2, data.Loyaty.ProgramResults.Count);
            Assert.Equal("Ivan Petrov", data.User.FullName);
            Assert.Equal(2, data.Loyaty.ProgramResults[0].Combos[0].Groups.Count);
        }

        [Fact]
        public void GetPaymentLimitTakesTheLargestMaxSum()
        {
            // The wallet has two limits, and the test expects the larger MaxSum, 250, to be
            // returned.
            Assert.Equal(250m, _client.GetPaymentLimit(Data.Order, Data.WalletWithTwoLimits).MaxSum);
        }

        [Fact]
        public void GetPaymentLimitThrowsWhenWalletOrLimitIsMissing()
        {
            // The first case has an order with no infos at all and the second an id absent from
            // them; both count as a missing wallet. A wallet that is present but has no limit
            // gives PaymentLimitNotFoundException instead.
            Assert.Throws<WalletIdNotFoundException>(() => _client.GetPaymentLimit(Data.OrderWithoutInfos, Data.WalletWithTwoLimits));
            Assert.Throws<WalletIdNotFoundException>(() => _client.GetPaymentLimit(Data.Order, Data.UnknownWallet));
            Assert.Throws<PaymentLimitNotFoundException>(() => _client.GetPaymentLimit(Data.Order, Data.WalletWithoutLimit));
        }

        [Fact]
        public void GetGuestCategoryDescriptionIgnoresCaseAndIsNullWithoutTheProgram()
        {
            Assert.Equal("Гость из категории VIP", _client.GetGuestCategoryDescription(Data.Order));
            // An order without the matching program yields null rather than an exception.
            Assert.Null(_client.GetGuestCategoryDescription(Data.OrderWithoutInfos));
        }
    }

    [Collection("pos")]
    public class GuestClientTests
    {
        private readonly Interfaces.IGuestClient _client;

        public GuestClientTests(PosStubFixture pos) => _client = pos.Builder(new LoggerConfiguration().CreateLogger()).GetGuestClient();

        [Fact]
        public void GetWalletsReadsTheGuest()
        {
            var data = _client.GetWallets(Data.Guest, SearchScopeMode.Default).Data;

            Assert.Equal("Ivan", data.User.Name);
            // Assert.Equal on sequences compares element by element, so the wallet order in the
            // response matters too.
            Assert.Equal(new[] { Data.WalletWithTwoLimits, Data.WalletWithoutLimit }, data.Wallets.Select(w => w.Id));
        }

        [Fact]
        public void GetBalanceReadsTheWallet()
        {
            // 320.5 must be the balance stored for WalletWithTwoLimits in the guest's wallet list.
            Assert.Equal(320.5m, _client.GetBalance(Data.Guest, SearchScopeMode.Default, Data.WalletWithTwoLimits));
        }

        [Fact]
        public void GetBalanceThrowsWithoutTheWallet()
        {
            // An empty wallet list gets its own message. An id that is simply absent, the second
            // case, is checked only by exception type.
            var empty = Assert.Throws<WalletIdNotFoundException>(() => _client.GetBalance(Data.GuestWithoutWallets, SearchScopeMode.Default, Data.WalletWithTwoLimits));
            Assert.Contains("wallet list is empty", empty.Message);
            Assert.Throws<WalletIdNotFoundException>(() => _client.GetBalance(Data.Guest, SearchScopeMode.Default, Data.UnknownWallet));
        }
    }

    [Collection("pos")]
    public class LoggingTests
    {
        private readonly PosStubFixture _pos;

        public LoggingTests(PosStubFixture pos) => _pos = pos;

        [Fact]
        public void RequestsAreLoggedAtInformationAndFailuresAtError()
        {
            var sink = new CollectingSink();
            // No token is cleared here, so a login may or may not happen; the assertions below
            // look only at the last two request events.
            var client = _pos.Builder(sink.Logger()).GetGuestClient();

            client.GetWallets(Data.Guest, SearchScopeMode.Default);
            // An unknown phone number makes the stub answer 404, which the test expects to surface
            // as HttpRequestException.
            Assert.Throws<HttpRequestException>(() => client.GetWallets("+70000000000", SearchScopeMode.Default));

            // Only events carrying a Path property count as request logs, and TakeLast(2) keeps
            // the two wallet requests whatever came before them.
            var requests = sink.Events.Where(e => e.Properties.ContainsKey("Path")).TakeLast(2).ToList();
            Assert.Equal(new[] { LogEventLevel.Information, LogEventLevel.Error }, requests.Select(e => e.Level));
            // Scalar property values render with quotes through ToString, hence the escaped quotes
            // in the expected strings.
            Assert.All(requests, e => Assert.Equal("\"POST\"", e.Properties["Method"].ToString()));
            Assert.All(requests, e => Assert.Equal("\"/api/v2/guests/userWallets\"", e.Properties["Path"].ToString()));
            Assert.IsType<HttpRequestException>(requests[1].Exception);
        }
    }
}
