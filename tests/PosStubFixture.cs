/*
 * PosStubFixture runs the stub POS server as a child dotnet process on a free loopback port, waits
 * for it to report startup and hands out builders aimed at it. CollectingSink records log events
 * for assertions. PosCollection binds the fixture to the "pos" collection, so xUnit creates it
 * once and disposes it after the last test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Calrevel.Iiko.Pos.Models;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Xunit;

namespace Calrevel.Iiko.Pos.Tests
{
    /// <summary>
    /// Starts one stand-in POS server (stubs/) on a free loopback port for the whole test run.
    /// </summary>
    public sealed class PosStubFixture : IDisposable
    {
        public const string Login = "cashier";
        public const string Password = "secret";

        private readonly Process _stub;

        public int Port { get; }

        public PosStubFixture()
        {
            // Binding port 0 makes the OS pick a free port, which is read back and released so
            // that the stub can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var dir = AppContext.BaseDirectory;
            // PosStub.dll and data.json must sit next to the test binaries, and the login and
            // password passed here are the only ones the stub accepts.
            _stub = Process.Start(new ProcessStartInfo("dotnet")
            {
                ArgumentList = { Path.Combine(dir, "PosStub.dll"), "--urls", $"http://127.0.0.1:{Port}",
                                 "--login", Login, "--password", Password, "--data", Path.Combine(dir, "data.json") },
                RedirectStandardOutput = true,
            });
            var started = new ManualResetEventSlim();
            // Startup is recognised by the ASP.NET Core "Application started" console line.
            // Reading begins only after the handler is attached, and the constructor throws if the
            // line does not arrive within 30 seconds.
            _stub.OutputDataReceived += (_, e) => { if (e.Data?.Contains("Application started") == true) started.Set(); };
            _stub.BeginOutputReadLine();
            if (!started.Wait(TimeSpan.FromSeconds(30))) throw new InvalidOperationException("The stand-in POS server did not start.");
        }

        public IikoPosClientBuilder Builder(ILogger logger, string password = Password, string server = "127.0.0.1") => new IikoPosClientBuilder()
            .SetAuthenticateData(new IikoPosAuthenticateData { Server = server, Port = Port, Login = Login, Password = password })
            .SetLogger(logger);

        /// <summary>Empties the tokens that the clients in the process share.</summary>
        public static void ClearToken()
        {
            // This reaches the internal authenticator type by reflection and clears its static
            // AuthTokens field as an IDictionary. If either name changes, the lookup returns null
            // and this throws.
            var authenticator = typeof(IikoPosClientBuilder).Assembly.GetType("Calrevel.Iiko.Pos.IikoPosAuthenticator");
            ((IDictionary)authenticator.GetField("AuthTokens", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }

        public void Dispose()
        {
            // The stub is killed rather than stopped gracefully, since nothing is left to flush
            // once the tests finish.
            _stub.Kill();
            _stub.Dispose();
        }
    }

    /// <summary>Keeps the events a logger writes.</summary>
    public sealed class CollectingSink : ILogEventSink
    {
        public List<LogEvent> Events { get; } = new List<LogEvent>();

        public void Emit(LogEvent logEvent) => Events.Add(logEvent);

        public ILogger Logger() => new LoggerConfiguration().WriteTo.Sink(this).CreateLogger();
    }

    /// <summary>The tests share one server and one process-wide token, so they run one at a time.</summary>
    [CollectionDefinition("pos")]
    public class PosCollection : ICollectionFixture<PosStubFixture> { }
}
