// Stand-in for the application server: hosts ServicioAppServer on localhost until the process ends.
using System;
using System.Threading;

namespace AppServer
{
    class Program
    {
        /// <summary>
        /// AppServer.exe PUERTO
        /// </summary>
        static void Main(string[] args)
        {
            ServicioAppServer.Abrir(int.Parse(args[0]));
            Console.WriteLine("AppServer escuchando en el puerto " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
