using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;

namespace wsconfig.Tests
{
    public class ProgramTests
    {
        static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static string RunMain(int port)
        {
            System.Environment.SetEnvironmentVariable("WSCONFIG_ROUTE_HOST", "127.0.0.1");
            System.Environment.SetEnvironmentVariable("WSCONFIG_IP_URL", "http://127.0.0.1:" + port);
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            MethodInfo main = Assembly.Load("wsconfig").GetType("wsconfig.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            main.Invoke(null, new object[] { new string[0] });
            return output.ToString();
        }

        [Fact]
        public void PrintsConfigurationWithStandInAddress()
        {
            int port = FreePort();
            using (Process stub = Process.Start("python3", Path.Combine(AppContext.BaseDirectory, "ipify.py") + " " + port))
            {
                try
                {
                    for (int tries = 0; tries < 50; tries++)
                    {
                        try
                        {
                            new TcpClient("127.0.0.1", port).Dispose();
                            break;
                        }
                        catch (SocketException)
                        {
                            Thread.Sleep(100);
                        }
                    }
                    string output = RunMain(port);
                    Assert.Contains("local ipv4:              '127.0.0.1'.", output);
                    Assert.Contains("external ipv4:           '127.0.0.1'.", output);
                    Assert.Contains("machine name:            '" + System.Environment.MachineName + "'.", output);
                    Assert.Contains("directory:               '" + Directory.GetCurrentDirectory() + "'.", output);
                }
                finally
                {
                    stub.Kill();
                }
            }
        }

        [Fact]
        public void PrintsNothingWhenAddressServiceIsDown()
        {
            Assert.Equal("", RunMain(FreePort()));
        }
    }
}
