using System;
using System.Runtime.InteropServices;
using KactusDiscovery;
using System.ServiceModel;

namespace KEdCstdlBD
{
    /// <summary>
    /// COM-visible wrapper that forwards each call to the WCF channel in com and turns WCF errors
    /// into COMException, so COM callers get an HRESULT failure instead of a managed exception.
    /// Set_Appserver and then ProgramLogin must be called before any other member, because com is
    /// null until then and reconnection replays their stored arguments.
    /// </summary>
    [Guid("E147654F-AF1E-4F62-8960-30615D170FEF")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [ProgId("KEdCstdlBD.KEdCstdl")]
    public class KEdCstdl : IAppServerProxy, Midas.IAppServer, IDisposable
    {

        #region "Funciones de IAppServer"


        /// <summary>
        /// 
        /// </summary>
        /// <param name="ProviderName"></param>
        /// <param name="Delta"></param>
        /// <param name="MaxErrors"></param>
        /// <param name="ErrorCount"></param>
        /// <param name="OwnerData"></param>
        /// <returns></returns>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            // Every method catches FaultException before CommunicationException because
            // FaultException derives from it. Swapping the order would treat a server-side fault
            // as a lost connection and trigger a reconnect and retry.
            object result;

            // A CommunicationException or TimeoutException triggers exactly one reconnect and
            // retry. An exception thrown by that retry leaves the method as it is, not wrapped in
            // COMException, since sibling catch clauses do not catch each other's exceptions.
            try
            {
                result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);

                // A null result is returned as DBNull so COM callers receive a Null variant rather
                // than Empty.
                if (result == null)
                {
                    return DBNull.Value;
                }
                else
                {
                    return result;
                }
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException)
            {
                InicializaServer();

                result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);

                if (result == null)
                {
                    return DBNull.Value;
                }
                else
                {
                    return result;
                }
            }
            catch (TimeoutException)
            {
                InicializaServer();

                result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);

                if (result == null)
                {
                    return DBNull.Value;
                }
                else
                {
                    return result;
                }
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + e.Message));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ProviderName"></param>
        /// <param name="Count"></param>
        /// <param name="RecsOut"></param>
        /// <param name="Options"></param>
        /// <param name="CommandText"></param>
        /// <param name="Params"></param>
        /// <param name="OwnerData"></param>
        /// <returns></returns>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            // Params is sent to the contract as object[]. A DBNull becomes an empty string, and
            // any non-array value is wrapped as its single element. For example, DBNull is sent as
            // { "" }, 5 is sent as { 5 }, and an existing object[] is passed through unchanged.
            object[] parametros;
            object datos;

            if (CommandText == null)
            {
                CommandText = "";
            }

            if (Params is DBNull)
            {
                Params = "";
            }

            if (Params is object[])
            {
                parametros = (object[])Params;
            }
            else
            {
                parametros = new object[1];
                parametros[0] = Params;
            }

            try
            {
                // parametros and OwnerData are passed by ref. After the call Params is reset to an
                // empty string, so the caller never sees the array the server returned in
                // parametros.
                datos = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref parametros, ref OwnerData);

                Params = "";
                return datos;
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException)
            {
                // The retry reuses parametros built before the first attempt, so the same
                // parameter values are resent on the new channel.
                InicializaServer();

                datos = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref parametros, ref OwnerData);

                Params = "";
                return datos;
            }
            catch (TimeoutException)
            {
                InicializaServer();

                datos = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref parametros, ref OwnerData);

                Params = "";
                return datos;
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + e.Message));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ProviderName"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        public object AS_DataRequest(string ProviderName, object Data)
        {
            // Data must be DBNull or object[]. DBNull is sent as { "" }. The cast sits outside the
            // try, so any other type raises InvalidCastException unwrapped.
            object[] parametros;

            if (Data is DBNull)
            {
                parametros = new object[1];
                parametros[0] = "";
            }
            else
            {
                parametros = (object[])Data;
            }


            try
            {
                return com.AS_DataRequest(ProviderName, parametros);
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException)
            {
                InicializaServer();

                return com.AS_DataRequest(ProviderName, parametros);
            }
            catch (TimeoutException t)
            {
                throw (new COMException(t.GetType().FullName + Message));
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + e.Message));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException)
            {
                InicializaServer();

                return com.AS_GetProviderNames();
            }
            catch (TimeoutException t)
            {
                throw (new COMException(t.GetType().FullName + Message));
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + e.Message));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ProviderName"></param>
        /// <param name="OwnerData"></param>
        /// <returns></returns>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException)
            {
                InicializaServer();

                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException t)
            {
                throw (new COMException(t.GetType().FullName + Message));
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + e.Message));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ProviderName"></param>
        /// <param name="Row"></param>
        /// <param name="RequestType"></param>
        /// <param name="OwnerData"></param>
        /// <returns></returns>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException)
            {
                InicializaServer();

                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException t)
            {
                throw (new COMException(t.GetType().FullName + Message));
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + e.Message));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ProviderName"></param>
        /// <param name="CommandText"></param>
        /// <param name="Params"></param>
        /// <param name="OwnerData"></param>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            // AS_Execute never reconnects. A lost connection is reported to the caller as a
            // COMException carrying the WCF message.
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException e)
            {
                throw (new COMException(e.Message));
            }
            catch (TimeoutException t)
            {
                throw (new COMException(t.GetType().FullName + Message));
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + e.Message));
            }
        }


        #endregion



        /// <summary>
        /// Channel typed as the service contract. The contract declares SessionMode.Required, so a
        /// newly created channel starts a new session, and InicializaServer logs in again before
        /// the retry.
        /// </summary>
        private KEdCstdlBD.ServiceReference.IKEdCstdlWCF com;

        #region "Funciones de IAppServerProxy"

        /// <summary>
        /// Text appended after the exception type name whenever a connection or timeout error is
        /// reported to COM without retrying.
        /// </summary>
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        /// <summary>
        /// 
        /// </summary>
        public KEdCstdl()
        {
        }

        /// <summary>
        /// Last login input, captured by ProgramLogin so InicializaServer can replay it.
        /// </summary>
        private object g_data_in;

        private object g_data_out;

        private string g_Txterror;

        /// <summary>
        /// g_Servidor and g_Puerto hold the last arguments given to Set_Appserver and are reused to
        /// rebuild the channel.
        /// </summary>
        private string g_Servidor;

        private string g_Puerto;

        /// <summary>
        /// Rebuilds the channel from the stored Set_Appserver arguments and repeats the last login
        /// on it. Only a login result of 1 raises a COMException. ProgramLogin returns 0 on a
        /// connection or timeout failure, so in that case the caller's retry runs anyway.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(g_Servidor, g_Puerto);

            // This call writes g_data_in again with the same stored value, and it overwrites
            // g_data_out and g_Txterror.
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw (new COMException(g_Txterror));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pStServidor">Servidor de aplicaciones</param>
        /// <param name="pStPuerto">Puerto del servidor de aplicaciones</param>
        public void Set_Appserver(string pStServidor, string pStPuerto)
        {
            //Se le asigna lo recibido por parametro a las variables globales
            g_Servidor = pStServidor;
            g_Puerto = pStPuerto;

            // Each call replaces com with a new channel. The previous channel is aborted first.
            if (com != null)
            {
                ((IClientChannel)com).Abort();
            }

            //Se obtiene el servicio por medio de la clase ServiceWrapper y se le asigna a la variable global com
            com = new ServiceWrapper<KEdCstdlBD.ServiceReference.IKEdCstdlWCF>(pStServidor, pStPuerto).Channel;
        }

        /// <summary>
        /// Evento que se produce cuando el canal falla.
        /// </summary>
        /// <param name="sender">Objeto de origen del evento.</param>
        /// <param name="e">
        /// Objeto <see cref="EventArgs"/> que contiene los 
        /// datos del evento.</param>
        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Ejecuta las tareas definidas por la aplicación asociadas a la 
        /// liberación o al restablecimiento de los recursos no administrados.
        /// </summary>
        public void Dispose()
        {
            // A faulted WCF channel must be aborted, because Close on a faulted channel throws.
            // Any other state is closed normally.
            if (com != null)
            {
                if (((IClientChannel)com).State == CommunicationState.Faulted)
                {
                    //Se aborta la comunicación
                    ((IClientChannel)com).Abort();
                }
                else
                {
                    ((IClientChannel)com).Close();
                }
            }
        }

        /// <summary>
        ///  Si el programa o usuario esta bloqueado no deja ingresar
        /// </summary>
        /// <param name="p_data_in">Arreglo con la información del ingreso del usuario</param>
        /// <param name="p_data_out">Arreglo con los datos del usuario</param>
        /// <param name="p_txtError">String con la información del error en caso de presentarse</param>
        /// <returns>Estado del ingreso</returns>
        /// <remarks></remarks>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            object[] parametros;
            object[] retorno;

            //Se obtienen los parametros en formato arreglo de objetos
            try
            {
                // The input is stored before the cast, so a later reconnect replays it even if
                // this call fails.
                g_data_in = p_data_in;

                // p_data_in must be an object[]. Any other type is reported as a COMException
                // through the general catch.
                parametros = (object[])p_data_in;

                int result = com.ProgramLogin(parametros, out retorno, out p_txtError);

                p_data_out = retorno;

                return result;
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException e)
            {
                // Connection and timeout failures are not thrown. They return 0 with p_data_out
                // set to 0 and the message placed in p_txtError. A caller that treats 0 as success
                // must also check p_txtError.
                p_data_out = 0;
                p_txtError = e.Message;
                return 0;
            }
            catch (TimeoutException t)
            {
                p_data_out = 0;
                p_txtError = t.Message;
                return 0;
            }
            catch (Exception e)
            {
                throw (new COMException(e.Message));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pDataIN">Arreglo con la información del ingreso del usuario</param>
        /// <param name="pDataOUT">Arreglo con la información del usuario registrado</param>
        /// <returns></returns>
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] parametros;
            object[] retorno;

            //Se valida si es un DBNull y se inicializa los parametros de entrada con string vacio.
            if (pDataIN is DBNull)
            {
                parametros = new object[1];
                parametros[0] = "";
            }
            else
            {
                //Se obtienen los parametros en formato arreglo de objetos
                parametros = (object[])pDataIN;
            }

            try
            {

                int result = com.Generic(parametros, out retorno);
                pDataOUT = retorno;
                return result;
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException c)
            {
                // Generic never reconnects. Both connection and timeout failures report the
                // inactivity message.
                throw (new COMException(c.GetType().FullName + Message));
            }
            catch (TimeoutException t)
            {
                throw (new COMException(t.GetType().FullName + Message));
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + e.Message));
            }
        }

        /// <summary>
        /// BuscarFechaServidor: Devuelve la fecha del sistema
        /// </summary>
        /// <returns>Date</returns>
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException c)
            {
                // Methods below separate the type name and the message with two spaces. For
                // example, a CommunicationException is reported as
                // "System.ServiceModel.CommunicationException" followed by two spaces and Message.
                throw (new COMException(c.GetType().FullName + "  " + Message));
            }
            catch (TimeoutException t)
            {
                throw (new COMException(t.GetType().FullName + "  " + Message));
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + "  " + e.Message));
            }
        }

        /// <summary>
        /// ActualizarSalidas: Actualiza el acceso acceso del programa a al tabla w_adprogramas en tabla
        /// </summary>
        /// <param name="pStCodProg">codigo del programa</param>
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException c)
            {
                throw (new COMException(c.GetType().FullName + "  " + Message));
            }
            catch (TimeoutException t)
            {
                throw (new COMException(t.GetType().FullName + "  " + Message));
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + "  " + e.Message));
            }
        }

        /// <summary>
        /// BuscarPathProgramaArreglo: Busca el Path del programa para poderlo ejecutar
        /// </summary>
        /// <param name="pArrPrograma">Arreglo con los datos del programa</param>
        /// <param name="pStParams">Parametros del programa en caso de tener</param>
        /// <param name="pStTipUsua">Tipo de usuario</param>
        /// <param name="pStCodUsua">Codigo del usuario</param>
        /// <param name="pDataOUT">Arreglo con los datos del programa Shell , Sentencia, Errores</param>
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] parametros;
                object[] retorno;

                // The cast is inside the try, so a non-array argument is reported as a
                // COMException carrying the cast error.
                parametros = (object[])pArrPrograma;

                com.BuscarPathProgramaArreglo(parametros, pStParams, pStTipUsua, pStCodUsua, out retorno);

                pDataOUT = retorno;
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException c)
            {
                throw (new COMException(c.GetType().FullName + "  " + Message));
            }
            catch (TimeoutException t)
            {
                throw (new COMException(t.GetType().FullName + "  " + Message));
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + "  " + e.Message));
            }
        }

        /// <summary>
        /// GenerarRMT: Generar la ruta del archivo de mensaje
        /// </summary>
        /// <param name="pDataIN">Arreglo con la ruta y el nombre del archivo a generar</param>
        /// <returns>Entero con el estado del archivo a generar</returns>
        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] parametros;

                parametros = (object[])pDataIN;

                return com.GenerarRMT(parametros);
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException c)
            {
                throw (new COMException(c.GetType().FullName + "  " + Message));
            }
            catch (TimeoutException t)
            {
                throw (new COMException(t.GetType().FullName + "  " + Message));
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + "  " + e.Message));
            }
        }

        /// <summary>
        /// AsignaEmpresa: Asignar la direccion de la empresa que esta conectada
        /// </summary>
        /// <param name="pDataIN">Arreglo con la direccion de la empresa que esta conectada</param>
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] parametros;

                parametros = (object[])pDataIN;

                com.AsignaEmpresa(parametros);
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException c)
            {
                throw (new COMException(c.GetType().FullName + "  " + Message));
            }
            catch (TimeoutException t)
            {
                throw (new COMException(t.GetType().FullName + "  " + Message));
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + "  " + e.Message));
            }
        }

        /// <summary>
        /// EjecutarSQL: Ejecuta el SQL para la tabla de los migrantes
        /// </summary>
        /// <param name="pDataIN">Arreglo con la ruta del archivo y la sentencia a ejecutar</param>
        /// <param name="pDataOUT">Arreglo con los datos  de la sentencia ejecutada</param>
        /// <param name="pStError">String con los datos del mensaje de error si se presento alguno</param>
        /// <returns>Entero con el estado de la ejecucion de la sentencia SQL</returns>
        public int EjecutarSQL(object pDataIN, out object pDataOUT,out string pStError)
        {
            object[] parametros;
            object[] retorno;
            int result;

            try
            {
                parametros = (object[]) pDataIN;

                result = com.EjecutarSQL(parametros, out retorno, out pStError);

                pDataOUT = retorno;

                return result;
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException)
            {
                // EjecutarSQL and Progreso retry once after reconnecting, unlike EjecBorrado. If
                // the first attempt reached the server before failing, the statement may run
                // twice.
                InicializaServer();

                // The input is cast again because the variable assigned inside the try is not
                // definitely assigned in the catch.
                parametros = (object[])pDataIN;

                result = com.EjecutarSQL(parametros, out retorno, out pStError);

                pDataOUT = retorno;

                return result;
            }
            catch (TimeoutException)
            {
                InicializaServer();

                parametros = (object[])pDataIN;

                result = com.EjecutarSQL(parametros, out retorno, out pStError);

                pDataOUT = retorno;

                return result;
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + "  " + e.Message));
            }
        }

        /// <summary>
        /// EjecBorrado: 
        /// </summary>
        /// <param name="pDataIn">Arreglo con la sentencia de borrado</param>
        /// <param name="pDataOut">Arreglo con los datos de la sentencia borrada</param>
        /// <param name="pStError">String con los datos del mensaje de error si se presento alguno</param>
        /// <returns>Entero con el estado de la sentencia de borrado</returns>
        public int EjecBorrado(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] parametros;
                object[] retorno;

                parametros = (object[])pDataIn;

                int result = com.EjecBorrado(parametros, out retorno, out pStError);

                pDataOut = retorno;

                return result;
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException c)
            {
                // EjecBorrado does not reconnect. Connection and timeout failures are reported
                // with the inactivity message.
                throw (new COMException(c.GetType().FullName + "  " + Message));
            }
            catch (TimeoutException t)
            {
                throw (new COMException(t.GetType().FullName + "  " + Message));
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + "  " + e.Message));
            }
        }

        /// <summary>
        /// Progreso: Muestra el progreso entre dos tablas
        /// </summary>
        /// <param name="pDataIn">Arreglo con la ruta y las sentencias a ejecutar</param>
        /// <param name="pDataOut">Arreglo con los datos de las sentencias ejecutadas</param>
        /// <param name="pStError">String con los datos del mensaje de error si se presento alguno</param>
        /// <returns>Entero con el estado de los procesos ejecutados</returns>
        public int Progreso(object pDataIn, out object pDataOut, out string pStError)
        {
            object[] parametros;
            object[] retorno;
            int result;

            try
            {
                parametros = (object[]) pDataIn;

                result = com.Progreso(parametros, out retorno, out pStError);

                pDataOut = retorno;

                return result;
            }
            catch (FaultException e)
            {
                throw (new COMException(e.Message));
            }
            catch (CommunicationException)
            {
                // Same single reconnect and retry as EjecutarSQL. An exception from the retry
                // propagates unwrapped.
                InicializaServer();

                parametros = (object[])pDataIn;

                result = com.Progreso(parametros, out retorno, out pStError);

                pDataOut = retorno;

                return result;
            }
            catch (TimeoutException)
            {
                InicializaServer();

                parametros = (object[])pDataIn;

                result = com.Progreso(parametros, out retorno, out pStError);

                pDataOut = retorno;

                return result;
            }
            catch (Exception e)
            {
                throw (new COMException(e.GetType().FullName + "  " + e.Message));
            }
        }

        #endregion


    }
}
