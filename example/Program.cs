// Does the part of a COM caller: Example.exe SERVIDOR PUERTO USUARIO
using System;
using KEdCstdlBD;

namespace Example
{
    class Program
    {
        static void Main(string[] args)
        {
            KEdCstdl proxy = new KEdCstdl();
            object datos;
            string error;

            proxy.Set_Appserver(args[0], args[1]);

            // Set_Appserver comes first, as in the tests. ProgramLogin then opens the session that
            // the later calls need.
            int ingreso = proxy.ProgramLogin(new object[] { args[2] }, out datos, out error);
            Console.WriteLine("ProgramLogin: " + ingreso);

            // A nonzero result is a refused login, such as an empty user name, and error then
            // holds the reason.
            if (ingreso != 0)
            {
                Console.WriteLine("Error: " + error);
            }
            else
            {
                Console.WriteLine("BuscarFechaServidor: " + proxy.BuscarFechaServidor());
                Console.WriteLine("Generic: " + proxy.Generic(new object[] { args[2], "Generic" }, out datos));
            }

            proxy.Dispose();
        }
    }
}
