// Stand-in for the application server that KEdCstdl calls: it serves the WCF contract
// IKEdCstdlWCF on localhost and answers from what it receives, writing one line for each call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using KEdCstdlBD.ServiceReference;

namespace AppServer
{
    /// <summary>
    /// Servicio con una instancia por sesion. Solo ProgramLogin responde antes del ingreso.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class ServicioAppServer : IKEdCstdlWCF
    {
        private bool gIngreso;

        private readonly List<string> gProveedores = new List<string>();

        /// <summary>
        /// Abre el servicio en net.tcp://localhost:pPuerto/ con el enlace y la ruta de ServiceWrapper.
        /// </summary>
        /// <param name="pPuerto">Puerto local</param>
        /// <returns>El host abierto</returns>
        public static ServiceHost Abrir(int pPuerto)
        {
            ServiceHost host = new ServiceHost(typeof(ServicioAppServer), new Uri("net.tcp://localhost:" + pPuerto + "/"));
            host.AddServiceEndpoint(typeof(IKEdCstdlWCF), new NetTcpBinding(SecurityMode.None), typeof(IKEdCstdlWCF).Name);
            host.Open();
            return host;
        }

        /// <summary>
        /// Escribe la linea de la llamada y exige el ingreso en la sesion.
        /// </summary>
        private void Registrar(string pStOperacion, params object[] pArgumentos)
        {
            Console.WriteLine(pStOperacion + "(" + string.Join(", ", pArgumentos.Select(Texto)) + ")");

            if (!gIngreso && pStOperacion != "ProgramLogin")
            {
                throw new FaultException("La sesion no ha ingresado: " + pStOperacion);
            }
        }

        /// <summary>
        /// Texto de un valor recibido; un arreglo se escribe como {a, b} y un texto entre comillas.
        /// </summary>
        private static string Texto(object pValor)
        {
            if (pValor == null)
            {
                return "null";
            }

            object[] arreglo = pValor as object[];

            if (arreglo != null)
            {
                return "{" + string.Join(", ", arreglo.Select(Texto)) + "}";
            }

            if (pValor is string)
            {
                return "\"" + pValor + "\"";
            }

            return Convert.ToString(pValor, CultureInfo.InvariantCulture);
        }

        private string Proveedor(string pStProveedor)
        {
            if (!gProveedores.Contains(pStProveedor))
            {
                gProveedores.Add(pStProveedor);
            }

            return pStProveedor;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Registrar("AS_ApplyUpdates", Proveedor(ProviderName), Delta, MaxErrors, OwnerData);
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Registrar("AS_GetRecords", Proveedor(ProviderName), Count, Options, CommandText, Params, OwnerData);
            RecsOut = Params.Length;
            return Texto(Params);
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Registrar("AS_DataRequest", Proveedor(ProviderName), Data);
            return Texto(Data);
        }

        public object AS_GetProviderNames()
        {
            Registrar("AS_GetProviderNames");
            return string.Join(",", gProveedores);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Registrar("AS_GetParams", Proveedor(ProviderName), OwnerData);
            return ProviderName;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Registrar("AS_RowRequest", Proveedor(ProviderName), Row, RequestType, OwnerData);
            return Texto(Row);
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Registrar("AS_Execute", Proveedor(ProviderName), CommandText, Params, OwnerData);
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Registrar("ProgramLogin", new object[] { pDataIN });

            if (pDataIN == null || pDataIN.Length == 0 || string.IsNullOrEmpty(Convert.ToString(pDataIN[0])))
            {
                pDataOUT = null;
                pStError = "Usuario vacio";
                return 1;
            }

            gIngreso = true;
            pDataOUT = pDataIN;
            pStError = "";
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Registrar("Generic", new object[] { pDataIN });
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            Registrar("BuscarFechaServidor");
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Registrar("ActualizarSalidas", pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Registrar("BuscarPathProgramaArreglo", pArrPrograma, pStParams, pStTipUsua, pStCodUsua);
            pDataOUT = pArrPrograma;
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Registrar("GenerarRMT", new object[] { pDataIN });
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Registrar("AsignaEmpresa", new object[] { pDataIN });
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Registrar("EjecutarSQL", new object[] { pDataIN });
            pDataOUT = pDataIN;
            pStError = "";
            return pDataIN.Length;
        }

        public int EjecBorrado(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            Registrar("EjecBorrado", new object[] { pDataIn });
            pDataOut = pDataIn;
            pStError = "";
            return pDataIn.Length;
        }

        public int Progreso(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            Registrar("Progreso", new object[] { pDataIn });
            pDataOut = pDataIn;
            pStError = "";
            return pDataIn.Length;
        }
    }
}
