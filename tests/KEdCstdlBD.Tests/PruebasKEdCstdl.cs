/*
 * Runs KEdCstdl against ServicioAppServer in the same process. The constructor finds a free
 * loopback port, opens the service there, sends the console to a StringWriter so each logged
 * server call can be read back, and points the proxy at the service. Most tests log in first as
 * "ana", because the service refuses any other operation in a session that has not logged in. The
 * asserts rely on the service echoing its input, returning input lengths, and writing each call as
 * Name(args) with strings quoted and arrays in braces. Dispose closes the proxy and then the host
 * after every test.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using AppServer;
using Xunit;

namespace KEdCstdlBD.Tests
{
    /// <summary>
    /// Cada prueba levanta el servidor sustituto en un puerto libre y llama a KEdCstdl como lo hace
    /// un cliente: Set_Appserver, ProgramLogin y luego el miembro.
    /// </summary>
    public class PruebasKEdCstdl : IDisposable
    {
        private readonly int gPuerto;

        /// <summary>
        /// Not readonly because ReiniciarServidor replaces it.
        /// </summary>
        private ServiceHost gHost;

        private readonly StringWriter gLineas = new StringWriter();

        private readonly KEdCstdl gProxy = new KEdCstdl();

        private object gDatos;

        private string gError;

        public PruebasKEdCstdl()
        {
            // Port 0 makes the OS pick a free port. The listener is stopped again so that the
            // service host can bind that port.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            gPuerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();

            gHost = ServicioAppServer.Abrir(gPuerto);
            // The service writes one line per call to Console in this same process, so the
            // Contains checks read gLineas.
            Console.SetOut(gLineas);
            gProxy.Set_Appserver("localhost", gPuerto.ToString());
        }

        public void Dispose()
        {
            // In Dispose_CierraElCanal this is the proxy's second Dispose.
            gProxy.Dispose();
            gHost.Close();
        }

        private void Ingresar()
        {
            // For a nonempty first element the service returns 0 and echoes the input in pDataOUT.
            // Only after that does it allow other calls in this session.
            Assert.Equal(0, gProxy.ProgramLogin(new object[] { "ana" }, out gDatos, out gError));
        }

        private void ReiniciarServidor()
        {
            // Closing the host drops the session. The new host starts new per-session instances
            // that have not logged in, while the proxy still holds its old channel.
            gHost.Close();
            gHost = ServicioAppServer.Abrir(gPuerto);
        }

        [Fact]
        public void ProgramLogin_IngresaYRechazaUsuarioVacio()
        {
            Ingresar();
            Assert.Equal(new object[] { "ana" }, gDatos);

            // An empty first element gives 1 and the message Usuario vacio. The session stays
            // logged in from the first call.
            Assert.Equal(1, gProxy.ProgramLogin(new object[] { "" }, out gDatos, out gError));
            Assert.NotEmpty(gError);
        }

        [Fact]
        public void Generic_DevuelveLaRespuesta()
        {
            Ingresar();
            // The service returns the array length, here 2, and echoes the array back.
            Assert.Equal(2, gProxy.Generic(new object[] { "a", 1 }, out gDatos));
            Assert.Equal(new object[] { "a", 1 }, gDatos);
        }

        [Fact]
        public void BuscarFechaServidor_DevuelveElReloj()
        {
            Ingresar();
            // The service answers DateTime.Now, so the clock check gets a one-minute margin on
            // each side.
            Assert.InRange(gProxy.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void ActualizarSalidas_LlegaAlServidor()
        {
            Ingresar();
            gProxy.ActualizarSalidas("P01");
            Assert.Contains("ActualizarSalidas(\"P01\")", gLineas.ToString());
        }

        [Fact]
        public void BuscarPathProgramaArreglo_DevuelveElArreglo()
        {
            Ingresar();
            gProxy.BuscarPathProgramaArreglo(new object[] { "P01" }, "-x", "A", "ana", out gDatos);
            Assert.Equal(new object[] { "P01" }, gDatos);
            // Registrar writes the array argument as {"P01"} and each string in quotes.
            Assert.Contains("BuscarPathProgramaArreglo({\"P01\"}, \"-x\", \"A\", \"ana\")", gLineas.ToString());
        }

        [Fact]
        public void GenerarRMT_DevuelveElEstado()
        {
            Ingresar();
            Assert.Equal(2, gProxy.GenerarRMT(new object[] { "ruta", "archivo" }));
        }

        [Fact]
        public void AsignaEmpresa_LlegaAlServidor()
        {
            Ingresar();
            gProxy.AsignaEmpresa(new object[] { "empresa" });
            Assert.Contains("AsignaEmpresa({\"empresa\"})", gLineas.ToString());
        }

        [Fact]
        public void EjecutarSQL_DevuelveLaRespuesta()
        {
            Ingresar();
            Assert.Equal(2, gProxy.EjecutarSQL(new object[] { "ruta", "select 1" }, out gDatos, out gError));
            Assert.Equal(new object[] { "ruta", "select 1" }, gDatos);
        }

        [Fact]
        public void EjecBorrado_DevuelveLaRespuesta()
        {
            Ingresar();
            Assert.Equal(1, gProxy.EjecBorrado(new object[] { "delete" }, out gDatos, out gError));
            Assert.Equal(new object[] { "delete" }, gDatos);
        }

        [Fact]
        public void Progreso_DevuelveLaRespuesta()
        {
            Ingresar();
            Assert.Equal(3, gProxy.Progreso(new object[] { "ruta", "a", "b" }, out gDatos, out gError));
            Assert.Equal(new object[] { "ruta", "a", "b" }, gDatos);
        }

        [Fact]
        public void Proveedores_LleganAlServidor()
        {
            Ingresar();
            object propietario = "dueno";
            object parametros = new object[] { 7 };
            int registros;

            // The service returns Texto of Params, "{7}", and sets RecsOut to Params.Length, which
            // is 1.
            Assert.Equal("{7}", gProxy.AS_GetRecords("clientes", 10, out registros, 0, "select", ref parametros, ref propietario));
            Assert.Equal(1, registros);
            Assert.Equal("clientes", gProxy.AS_GetParams("clientes", ref propietario));
            Assert.Equal("\"fila\"", gProxy.AS_RowRequest("clientes", "fila", 2, ref propietario));
            Assert.Equal("{\"dato\"}", gProxy.AS_DataRequest("pedidos", new object[] { "dato" }));
            parametros = 8;
            gProxy.AS_Execute("pedidos", "update", ref parametros, ref propietario);
            gProxy.AS_ApplyUpdates("pedidos", "delta", 0, out registros, ref propietario);
            // Proveedor records each provider name once, in order of first use, so the result is
            // clientes then pedidos. AS_GetProviderNames adds none itself, and the list belongs to
            // this session's instance.
            Assert.Equal("clientes,pedidos", gProxy.AS_GetProviderNames());

            string lineas = gLineas.ToString();
            // AS_Execute and AS_ApplyUpdates give back nothing to compare, so only their logged
            // lines are checked.
            Assert.Contains("AS_Execute(\"pedidos\", \"update\", 8, \"dueno\")", lineas);
            Assert.Contains("AS_ApplyUpdates(\"pedidos\", \"delta\", 0, \"dueno\")", lineas);
        }

        [Fact]
        public void Dispose_CierraElCanal()
        {
            Ingresar();
            gProxy.Dispose();
            // After Dispose, the closed channel is expected to surface as COMException.
            Assert.Throws<COMException>(() => gProxy.BuscarFechaServidor());
        }

        [Fact]
        public void Reconexion_ReintentaConElIngresoGuardadoSoloDondeSeIndica()
        {
            Ingresar();
            ReiniciarServidor();
            // EjecutarSQL is expected to succeed after the restart. Two ProgramLogin({"ana"})
            // lines mean the proxy sent the saved login once more before retrying. Split yields
            // one more piece than there are matches, hence the minus one.
            Assert.Equal(1, gProxy.EjecutarSQL(new object[] { "select 1" }, out gDatos, out gError));
            Assert.Equal(2, gLineas.ToString().Split(new[] { "ProgramLogin({\"ana\"})" }, StringSplitOptions.None).Length - 1);

            ReiniciarServidor();
            // EjecBorrado is expected not to log in again and to fail with the inactivity message.
            COMException error = Assert.Throws<COMException>(() => gProxy.EjecBorrado(new object[] { "delete" }, out gDatos, out gError));
            Assert.Contains("El tiempo de inactividad ha sido superado", error.Message);
        }

        [Fact]
        public void ConversionDeArgumentos()
        {
            Ingresar();
            object propietario = null;
            object parametros = DBNull.Value;
            int registros;

            // DBNull.Value as Params reaches the service as a one-element array holding an empty
            // string, which gives {""}. The ref argument then comes back as an empty string.
            Assert.Equal("{\"\"}", gProxy.AS_GetRecords("p", 1, out registros, 0, null, ref parametros, ref propietario));
            Assert.Equal("", parametros);
            parametros = 5;
            // A scalar is wrapped in a one-element array, so 5 gives {5}.
            Assert.Equal("{5}", gProxy.AS_GetRecords("p", 1, out registros, 0, null, ref parametros, ref propietario));
            parametros = new object[] { "a", 1 };
            // An array is passed as it is, yet the ref argument still comes back as an empty
            // string.
            Assert.Equal("{\"a\", 1}", gProxy.AS_GetRecords("p", 1, out registros, 0, null, ref parametros, ref propietario));
            Assert.Equal("", parametros);

            gProxy.Generic(DBNull.Value, out gDatos);
            // Generic echoes its input, so gDatos shows that DBNull.Value was sent as {""}.
            Assert.Equal(new object[] { "" }, gDatos);
            Assert.Equal("{\"\"}", gProxy.AS_DataRequest("p", DBNull.Value));
            // The service returns null here, and the proxy is expected to give it back as
            // DBNull.Value.
            Assert.Equal(DBNull.Value, gProxy.AS_ApplyUpdates("p", "delta", 0, out registros, ref propietario));
        }

        [Fact]
        public void Errores_SeEntreganComoCOMException()
        {
            // Before login, Registrar throws FaultException, which is expected to reach the caller
            // as COMException.
            Assert.Throws<COMException>(() => gProxy.BuscarFechaServidor());

            Ingresar();
            // Passing a string instead of an array is expected to fail, with InvalidCastException
            // named in the COMException message.
            COMException error = Assert.Throws<COMException>(() => gProxy.GenerarRMT("ruta"));
            Assert.Contains("InvalidCastException", error.Message);
        }
    }
}
