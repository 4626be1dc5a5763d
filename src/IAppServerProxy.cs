using System;
using System.Runtime.InteropServices;

namespace KEdCstdlBD
{
    /// <summary>
    /// IAppServerProxy
    /// </summary>
    [ComVisible(true)]
    [Guid("38A7B32E-EDA5-4559-83B3-1ADCEF71119D")]
    public interface IAppServerProxy
    {

        /// <summary>
        /// Set_Appserver
        /// </summary>
        /// <param name="pStServidor">Servidor de aplicaciones</param>
        /// <param name="pStPuerto">Puerto del servidor de aplicaciones</param>
        void Set_Appserver(string pStServidor, string pStPuerto);

        /// <summary>
        ///  Si el programa o usuario esta bloqueado no deja ingresar
        /// </summary>
        /// <param name="p_data_in">Arreglo con la información del ingreso del usuario</param>
        /// <param name="p_data_out">Arreglo con los datos del usuario</param>
        /// <param name="p_txtError">String con la información del error en caso de presentarse</param>
        /// <returns>Estado del ingreso</returns>
        /// <remarks></remarks>
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);

        /// <summary>
        ///  Generic
        /// </summary>
        /// <param name="pDataIN">Arreglo con la información del ingreso del usuario</param>
        /// <param name="pDataOUT">Arreglo con la información del usuario registrado</param>
        /// <returns></returns>
        int Generic(object pDataIN, out object pDataOUT);

        /// <summary>
        /// BuscarFechaServidor: 
        /// </summary>
        /// <returns></returns>
        DateTime BuscarFechaServidor();

        /// <summary>
        ///  ActualizarSalidas
        /// </summary>
        /// <param name="pStCodProg">Codigo del programa</param>
        void ActualizarSalidas(string pStCodProg);

        /// <summary>
        /// BuscarPathProgramaArreglo: Busca el Path del programa para poderlo ejecutar
        /// </summary>
        /// <param name="pArrPrograma">Arreglo con los datos del programa</param>
        /// <param name="pStParams">Parametros del programa en caso de tener</param>
        /// <param name="pStTipUsua">Tipo de usuario</param>
        /// <param name="pStCodUsua">Codigo del usuario</param>
        /// <param name="pDataOUT">Arreglo con los datos del programa Shell , Sentencia, Errores</param>
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);

        /// <summary>
        /// GenerarRMT: Genera el archivo .RMT
        /// </summary>
        /// <param name="pDataIN">Arreglo con la ruta y el nombre del archivo RMT a generar</param>
        /// <returns>Entero con el estado del archivo a generar</returns>
        int GenerarRMT(object pDataIN);

        /// <summary>
        /// AsignaEmpresa: Asignar la direccion de la empresa que esta conectada
        /// </summary>
        /// <param name="pDataIN">Arreglo con la direccion de la empresa que esta conectada</param>
        void AsignaEmpresa(object pDataIN);

        /// <summary>
        /// EjecutarSQL: Ejecuta el SQL para la tabla de los migrantes
        /// </summary>
        /// <param name="pDataIN">Arreglo con la ruta del archivo y la sentencia a ejecutar</param>
        /// <param name="pDataOUT">Arreglo con los datos  de la sentencia ejecutada</param>
        /// <param name="pStError">String con los datos del mensaje de error si se presento alguno</param>
        /// <returns>Entero con el estado de la ejecucion de la sentencia SQL</returns>
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);

        /// <summary>
        /// EjecBorrado: 
        /// </summary>
        /// <param name="pDataIn">Arreglo con la sentencia de borrado</param>
        /// <param name="pDataOut">Arreglo con los datos de la sentencia borrada</param>
        /// <param name="pStError">String con los datos del mensaje de error si se presento alguno</param>
        /// <returns>Entero con el estado de la sentencia de borrado</returns>
        int EjecBorrado(object pDataIn, out object pDataOut, out string pStError);

        /// <summary>
        /// Progreso: Muestra el progreso entre dos tablas
        /// </summary>
        /// <param name="pDataIn">Arreglo con la ruta y las sentencias a ejecutar</param>
        /// <param name="pDataOut">Arreglo con los datos de las sentencias ejecutadas</param>
        /// <param name="pStError">String con los datos del mensaje de error si se presento alguno</param>
        /// <returns>Entero con el estado de los procesos ejecutados</returns>
        int Progreso(object pDataIn, out object pDataOut, out string pStError);

    }
}
