/*
 * Runs the stub ContextServer as a child dotnet process for the tests and gives them its address,
 * API key and seeded accounts. The constructor reads the seed file, takes a free loopback port,
 * starts the server, collects every line it writes to stdout and stderr, and blocks until /status
 * answers. Tests mark the output with OutputCount before a call and read the lines printed
 * afterwards with OutputSince. The list of lines is shared with the output handlers, so all access
 * goes through a lock. Dispose kills the process. ServerCollection registers one instance for
 * every class in the "server" collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using ContextSDK.Model.Configuration;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ContextSDK.Tests
{
    /// <summary>
    /// Starts stubs/ContextServer (built beside the tests) on a free loopback port with its seed
    /// file, and collects what it prints (the outbox of mails, SMS and verification codes).
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        private readonly Process _server;
        private readonly List<string> _output = new List<string>();

        public string Uri { get; }
        public string ApiKey { get; }
        public List<(string User, string Password, string Role)> Accounts { get; }

        public ServerFixture() : this(null)
        {
        }

        internal ServerFixture(int? tokenLifetimeSeconds)
        {
            // Climbs five directories from the folder holding the test binaries to the directory
            // that contains stubs.
            var root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", ".."));
            var serverDir = Path.Combine(root, "stubs", "ContextServer");
            var seedPath = Path.Combine(serverDir, "seed.json");
            var seed = JObject.Parse(File.ReadAllText(seedPath));
            ApiKey = (string) seed["apiKey"];
            // One tuple per seeded participant in file order. That order is the index LoginAsync
            // and Accounts[i] refer to.
            Accounts = seed["participants"].Select(p => ((string) p["username"], (string) p["password"], (string) p["role"])).ToList();

            // Port 0 lets the operating system pick a free port. The listener is stopped again at
            // once so the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            Uri = "http://127.0.0.1:" + port;

            // Takes the first ContextServer.dll found anywhere below the server's bin folder.
            var dll = Directory.GetFiles(Path.Combine(serverDir, "bin"), "ContextServer.dll", SearchOption.AllDirectories).First();
            var arguments = $"\"{dll}\" --urls {Uri} --seed \"{seedPath}\"" +
                            (tokenLifetimeSeconds.HasValue ? " --token-lifetime " + tokenLifetimeSeconds : "");
            _server = Process.Start(new ProcessStartInfo("dotnet", arguments)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
            // The handlers run on other threads, hence the lock. A null Data marks the end of the
            // stream and is not stored.
            _server.OutputDataReceived += (s, e) => { if (e.Data != null) lock (_output) _output.Add(e.Data); };
            _server.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (_output) _output.Add(e.Data); };
            _server.BeginOutputReadLine();
            _server.BeginErrorReadLine();

            // Polls /status every 200 ms. Any HTTP response, even an error status, ends the wait
            // because only exceptions are retried. After 150 failed tries, about 30 seconds, or
            // once the process has exited, the filter lets the exception escape.
            using (var http = new HttpClient())
                for (var i = 0; ; i++)
                    try
                    {
                        http.GetAsync(Uri + "/status").Result.Dispose();
                        break;
                    }
                    catch (AggregateException) when (i < 150 && !_server.HasExited)
                    {
                        Thread.Sleep(200);
                    }
        }

        /// <summary>
        /// Auto refresh is off, so the tests decide when to refresh. The default chunk size is one
        /// byte over 1 MiB.
        /// </summary>
        public ContextConfiguration Configuration(int chunkSize = 1048577) => new ContextConfiguration
        {
            ApiUri = Uri, ApiKey = ApiKey, AutoRefresh = false, DownloadPath = Path.GetTempPath(),
            MaxFileUploadChunkSizeInBytes = chunkSize
        };

        /// <summary>
        /// A logged-in API for the seeded account with the given index.
        /// </summary>
        public async Task<ContextApi> LoginAsync(int account, int chunkSize = 1048577)
        {
            var api = new ContextApi(Configuration(chunkSize));
            await api.LoginAsync(Accounts[account].User, Accounts[account].Password);
            return api;
        }

        /// <summary>
        /// The printed lines that arrived after the given count of lines.
        /// </summary>
        public string OutputSince(int count)
        {
            // Waits 200 ms so lines the server printed just before the call have reached the
            // handlers.
            Thread.Sleep(200);
            lock (_output) return string.Join("\n", _output.Skip(count));
        }

        public int OutputCount
        {
            get { lock (_output) return _output.Count; }
        }

        public void Dispose()
        {
            // Kills the process only if it still runs, then releases the handle.
            if (!_server.HasExited) _server.Kill();
            _server.Dispose();
        }
    }

    /// <summary>
    /// The name must match the [Collection("server")] attribute on the test classes for them to
    /// share this fixture.
    /// </summary>
    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
