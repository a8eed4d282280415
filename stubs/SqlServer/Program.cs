// Stand-in for Microsoft SQL Server (not available on these machines): it speaks TDS 7.4 to System.Data.SqlClient
// on 127.0.0.1 and hands every statement to PostgreSQL through Npgsql. Settings (environment):
//   SQLSERVER_PORT      the port it listens on (1433)
//   SQLSERVER_POSTGRES  the Npgsql connection string of the database behind it
// No TLS (prelogin answers "encryption not supported"); any login is accepted.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace SqlServer
{
    public static class Program
    {
        public static void Main()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            int port = int.Parse(Environment.GetEnvironmentVariable("SQLSERVER_PORT") ?? "1433");
            string postgres = Environment.GetEnvironmentVariable("SQLSERVER_POSTGRES")
                ?? "Host=127.0.0.1;Database=quabeto;Username=quabeto;Password=quabeto";
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Task.Run(() =>
                {
                    using (client)
                    using (var session = new Session(client.GetStream(), postgres))
                    {
                        try { session.Run(); }
                        catch (Exception e) { Console.WriteLine("session ended: " + e.Message); }
                    }
                });
            }
        }
    }
}
