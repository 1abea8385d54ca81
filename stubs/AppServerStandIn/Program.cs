// Stand-in for the application server, which can't be had here. It hosts the
// IAppServerService contract over net.tcp at net.tcp://localhost:PORT/KNmNctcpWCF,
// one instance per session, with no database: every answer is built from the request.
namespace AppServerStandIn
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.Threading;
    using AppServerBridge.ServiceReference;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class AppServerStandIn : IAppServerService
    {
        // What the providers keep outlasts a session, as a server's data does.
        private static readonly Dictionary<string, List<string>> Providers = new Dictionary<string, List<string>>();

        private string user;
        private string company = "";
        private readonly List<string> exited = new List<string>();

        public static ServiceHost Start(int port)
        {
            var host = new ServiceHost(typeof(AppServerStandIn));
            host.AddServiceEndpoint(typeof(IAppServerService), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + port + "/KNmNctcpWCF");
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]));
            Console.WriteLine("application server stand-in listening on port " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        private void Serve(string request)
        {
            Console.WriteLine(request);
            if (user == null)
                throw new FaultException("La sesion no ha iniciado: " + request + " requiere ProgramLogin");
        }

        private List<string> Provider(string name)
        {
            lock (Providers)
            {
                if (string.IsNullOrEmpty(name) || !Providers.ContainsKey(name))
                    throw new FaultException("Proveedor desconocido: '" + name + "'");
                return Providers[name];
            }
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Console.WriteLine("ProgramLogin " + pDataIN.FirstOrDefault());
            pDataOUT = new object[0];
            if (pDataIN.Length < 2 || string.IsNullOrEmpty(pDataIN[0] as string) || string.IsNullOrEmpty(pDataIN[1] as string))
            {
                pStError = "Usuario o clave vacios";
                return 1;
            }
            user = (string)pDataIN[0];
            pDataOUT = new object[] { user };
            pStError = "";
            return 0;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Serve("AsignaEmpresa " + pDataIN[0]);
            company = Convert.ToString(pDataIN[0]);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Serve("BuscarPathProgramaArreglo " + string.Join(",", pArrPrograma));
            pDataOUT = pArrPrograma.Select(code => (object)(company + "\\" + code + ".exe")).ToArray();
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Serve("ActualizarSalidas " + pStCodProg);
            exited.Add(pStCodProg);
        }

        public DateTime BuscarFechaServidor()
        {
            Serve("BuscarFechaServidor");
            return DateTime.Now;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Serve("Generic " + string.Join(",", pDataIN));
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Serve("GenerarRMT " + string.Join(",", pDataIN));
            return pDataIN.Length;
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Serve("EjecutarSQL " + pDataIN[0]);
            pDataOUT = new object[0];
            if (string.IsNullOrEmpty(pDataIN[0] as string))
            {
                pStError = "Sentencia SQL vacia";
                return 1;
            }
            pDataOUT = new object[] { pDataIN[0] };
            pStError = "";
            return 0;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Serve("AS_ApplyUpdates " + ProviderName);
            if (string.IsNullOrEmpty(ProviderName))
                throw new FaultException("Proveedor vacio");
            lock (Providers)
            {
                if (!Providers.ContainsKey(ProviderName))
                    Providers[ProviderName] = new List<string>();
                Providers[ProviderName].Add(Convert.ToString(Delta));
            }
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Serve("AS_GetRecords " + ProviderName + " " + CommandText);
            var records = Provider(ProviderName);
            lock (Providers)
            {
                RecsOut = records.Count;
                return string.Join("\n", records);
            }
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Serve("AS_DataRequest " + ProviderName);
            Provider(ProviderName);
            return ProviderName + " data: " + string.Join(",", Data);
        }

        public object AS_GetProviderNames()
        {
            Serve("AS_GetProviderNames");
            lock (Providers)
                return string.Join(",", Providers.Keys);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Serve("AS_GetParams " + ProviderName);
            Provider(ProviderName);
            return ProviderName + " params of " + user;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Serve("AS_RowRequest " + ProviderName);
            Provider(ProviderName);
            return ProviderName + " row " + Row + " request " + RequestType;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Serve("AS_Execute " + ProviderName + " " + CommandText);
            Provider(ProviderName);
            Params = ProviderName + " executed: " + CommandText;
        }
    }
}
