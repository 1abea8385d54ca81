namespace AppServerBridge.Tests
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using Xunit;

    // Each test hosts the application-server stand-in of stubs/ on its own loopback port
    // and reaches it through ComAppServerClient, Set_Appserver and ServiceWrapper.
    public class ComAppServerClientTests : IDisposable
    {
        /// <summary>
        /// Chosen once in the constructor and reused by Restart, so the client's address stays
        /// valid across restarts.
        /// </summary>
        private readonly int port;
        private ServiceHost host;
        private readonly ComAppServerClient client = new ComAppServerClient();
        private object ownerData;

        public ComAppServerClientTests()
        {
            // Binding to port 0 makes the system pick a free port; the listener is stopped so that
            // the ServiceHost can bind that port next.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            host = AppServerStandIn.AppServerStandIn.Start(port);
        }

        public void Dispose()
        {
            client.Dispose();
            // Abort shuts the host at once without waiting for open sessions.
            host.Abort();
        }

        private int Login(string password, out object data, out string error)
        {
            client.Set_Appserver("localhost", port.ToString());
            return client.ProgramLogin(new object[] { "ana", password }, out data, out error);
        }

        private void Login()
        {
            object data;
            string error;
            Assert.Equal(0, Login("secreto", out data, out error));
        }

        private void LoginAndKeep(string provider, string delta)
        {
            Login();
            int errorCount;
            client.AS_ApplyUpdates(provider, delta, -1, out errorCount, ref ownerData);
        }

        [Fact]
        public void LoginAnswersZeroWithTheUserOrOneWithTheServerMessage()
        {
            object data;
            string error;
            Assert.Equal(0, Login("secreto", out data, out error));
            Assert.Equal(new object[] { "ana" }, (object[])data);

            Assert.Equal(1, Login("", out data, out error));
            Assert.Equal("Usuario o clave vacios", error);

            // With the host gone, login reports failure as result 1 and a non-empty message
            // instead of throwing.
            host.Abort();
            Assert.Equal(1, client.ProgramLogin(new object[] { "ana", "secreto" }, out data, out error));
            Assert.NotEmpty(error);
        }

        [Fact]
        public void GetRecordsReturnsWhatApplyUpdatesKept()
        {
            Login();
            int errorCount, recsOut;
            Assert.Equal(DBNull.Value, client.AS_ApplyUpdates("Cargos", "7;Gerente", -1, out errorCount, ref ownerData));
            Assert.Equal(0, errorCount);

            object parameters = DBNull.Value;
            Assert.Equal("7;Gerente", client.AS_GetRecords("Cargos", -1, out recsOut, 0, null, ref parameters, ref ownerData));
            Assert.Equal(1, recsOut);
            // Params sent as DBNull.Value come back as an empty string.
            Assert.Equal("", parameters);
        }

        [Fact]
        public void ProviderNamesAndParams()
        {
            LoginAndKeep("Sedes", "1;Centro");

            // Names arrive comma-joined and include providers from other tests, so only membership
            // is checked.
            Assert.Contains("Sedes", ((string)client.AS_GetProviderNames()).Split(','));
            Assert.Equal("Sedes params of ana", client.AS_GetParams("Sedes", ref ownerData));
        }

        [Fact]
        public void DataRequestSendsDBNullAsAnEmptyValueAndRowRequestAnswers()
        {
            LoginAndKeep("Bancos", "1;Central");

            // DBNull.Value as Data reaches the server as an empty value, so nothing follows the
            // colon.
            Assert.Equal("Bancos data: ", client.AS_DataRequest("Bancos", DBNull.Value));
            Assert.Equal("Bancos row 1 request 2", client.AS_RowRequest("Bancos", "1", 2, ref ownerData));
        }

        [Fact]
        public void ExecuteReturnsTheServerAnswerInParams()
        {
            LoginAndKeep("Turnos", "1;Noche");

            object parameters = "x";
            client.AS_Execute("Turnos", "DELETE", ref parameters, ref ownerData);
            Assert.Equal("Turnos executed: DELETE", parameters);
        }

        [Fact]
        public void SessionCallsReachTheServer()
        {
            Login();
            object data;
            // Generic echoes its input and returns its length: DBNull.Value travels as a
            // one-element array holding an empty string, which gives 1.
            Assert.Equal(1, client.Generic(DBNull.Value, out data));
            Assert.Equal(new object[] { "" }, (object[])data);

            Assert.InRange(client.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            client.ActualizarSalidas("NM001");

            client.AsignaEmpresa(new object[] { "07" });
            client.BuscarPathProgramaArreglo(new object[] { "NM001", "RH002" }, "", "U", "ana", out data);
            // Each code becomes the company, a backslash, the code and .exe, with company 07 set
            // just before.
            Assert.Equal(new object[] { "07\\NM001.exe", "07\\RH002.exe" }, (object[])data);

            Assert.Equal(3, client.GenerarRMT(new object[] { "a", "b", "c" }));
        }

        [Fact]
        public void EjecutarSQLAnswersTheDataOrTheServerMessage()
        {
            Login();
            object data;
            string error;
            Assert.Equal(0, client.EjecutarSQL(new object[] { "SELECT 1" }, out data, out error));
            Assert.Equal(new object[] { "SELECT 1" }, (object[])data);

            Assert.Equal(1, client.EjecutarSQL(new object[] { "" }, out data, out error));
            Assert.Equal("Sentencia SQL vacia", error);
        }

        [Fact]
        public void CallAfterDisposeFailsAsComException()
        {
            Login();
            client.Dispose();
            Assert.Throws<COMException>(() => client.BuscarFechaServidor());
        }

        [Fact]
        public void ServerFaultsReachTheCallerAsComExceptionsWithTheirText()
        {
            client.Set_Appserver("localhost", port.ToString());
            Assert.Contains("requiere ProgramLogin", Assert.Throws<COMException>(() => client.BuscarFechaServidor()).Message);

            Login();
            // An unknown provider faults, and the quoted name appears in the exception message.
            Assert.Contains("'Ninguno'", Assert.Throws<COMException>(() => client.AS_GetParams("Ninguno", ref ownerData)).Message);
        }

        // Under Mono the first call after a server restart times out.
        [Fact]
        public void AfterAServerRestartCallsLogInAgainAndTimedOutUpdatesAreNotSentAgain()
        {
            LoginAndKeep("Ciudades", "1;Cali");
            int recsOut, errorCount;
            object parameters = DBNull.Value, data;
            string error;

            Restart();
            Assert.Equal("1;Cali", client.AS_GetRecords("Ciudades", -1, out recsOut, 0, null, ref parameters, ref ownerData));

            Restart();
            // The update times out and is not resent, since the next read still holds only the
            // first record.
            Assert.Contains("El tiempo de inactividad ha sido superado", Assert.Throws<COMException>(() => client.AS_ApplyUpdates("Ciudades", "2;Buga", -1, out errorCount, ref ownerData)).Message);
            Assert.Equal("1;Cali", client.AS_GetRecords("Ciudades", -1, out recsOut, 0, null, ref parameters, ref ownerData));

            Restart();
            Assert.Contains("El tiempo de inactividad ha sido superado", Assert.Throws<COMException>(() => client.EjecutarSQL(new object[] { "SELECT 2" }, out data, out error)).Message);
            // The same statement succeeds when the caller runs it again.
            Assert.Equal(0, client.EjecutarSQL(new object[] { "SELECT 2" }, out data, out error));

            Restart();
            Assert.Contains("El tiempo de inactividad ha sido superado", Assert.Throws<COMException>(() => client.Generic(new object[] { "a" }, out data)).Message);
        }

        private void Restart()
        {
            // The host reopens on the same port, so the client's address still works, but
            // per-session state such as the login is lost.
            host.Abort();
            host = AppServerStandIn.AppServerStandIn.Start(port);
        }
    }
}
