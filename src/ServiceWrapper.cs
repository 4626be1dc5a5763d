using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Crea el canal WCF hacia el servidor de aplicaciones. Cada instancia abre un canal nuevo, y con
    /// el una sesion nueva, por lo que KEdCstdl la usa tambien para reconectarse.
    /// </summary>
    /// <typeparam name="T">Contrato del servicio</typeparam>
    public class ServiceWrapper<T>
    {
        /// <summary>
        /// Canal tipado con el contrato del servicio
        /// </summary>
        public T Channel { get; private set; }

        /// <summary>
        /// Crea el canal a net.tcp://pStServidor:pStPuerto/ seguido del nombre del contrato.
        /// </summary>
        /// <param name="pStServidor">Servidor de aplicaciones</param>
        /// <param name="pStPuerto">Puerto del servidor de aplicaciones</param>
        public ServiceWrapper(string pStServidor, string pStPuerto)
        {
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            EndpointAddress direccion = new EndpointAddress("net.tcp://" + pStServidor + ":" + pStPuerto + "/" + typeof(T).Name);

            Channel = new ChannelFactory<T>(binding, direccion).CreateChannel();
        }
    }
}
