using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Linq;
using System.IO;

namespace wsconfig
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                string localIP;
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP))
                {
                    socket.Connect(System.Environment.GetEnvironmentVariable("WSCONFIG_ROUTE_HOST") ?? "8.8.8.8", 65530);
                    IPEndPoint endPoint = socket.LocalEndPoint as IPEndPoint;
                    localIP = endPoint.Address.ToString();
                }
                string publicIP = new WebClient().DownloadString(System.Environment.GetEnvironmentVariable("WSCONFIG_IP_URL") ?? "https://api.ipify.org");

                // Get host name
                string hostName = System.Environment.MachineName;

                // Get local username
                string username = System.Environment.UserName;

                // Get local domain name
                string domain = System.Environment.UserDomainName;

                // Get MAC address
                string macAddr =
                (
                    from nic in NetworkInterface.GetAllNetworkInterfaces()
                    where nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback
                    select nic.GetPhysicalAddress().ToString()
                ).FirstOrDefault();


                if (localIP == null) localIP = "[unknown]";
                if (publicIP == null) publicIP = "[unknown]";

                DateTime date = DateTime.Today;
                DateTime time = DateTime.Now;

                string directory = Directory.GetCurrentDirectory();

                string strHostName = Dns.GetHostName();
                IPHostEntry ipHostInfo = Dns.GetHostEntry(strHostName);
                IPAddress[] ipAddress = ipHostInfo.AddressList;

                String data = "Current configuration :\n" +
                    "   physical mac address:    '" + macAddr + "'.\n" +
                    "   local ipv4:              '" + localIP + "'.\n" +
                    "   local connection ipv6:   '" + ipAddress[2] + "'.\n" +
                    "   external ipv4:           '" + publicIP + "'.\n" +
                    "   machine name:            '" + hostName + "'.\n" +
                    "   username:                '" + username + "'.\n" +
                    "   date:                    '" + date.ToString("d") + "'.\n" +
                    "   time:                    '" + time.ToString("h:mm:ss") + "'.\n" +
                    "   directory:               '" + directory + "'.\n" +
                    "   operating system version:'{0}";

                Console.WriteLine(data, System.Environment.OSVersion.ToString() + "'.");
            }
            catch (Exception)
            {
            }
        }
    }
}
