// Does the desktop client's part: it would load ComAppServerClient by its ProgId through
// COM, which this machine lacks, so it creates the class with new.
// Usage: Example.exe HOST PORT USER PASSWORD
namespace Example
{
    using System;
    using AppServerBridge;

    public static class Program
    {
        public static int Main(string[] args)
        {
            // The using block disposes the client at the end; the tests show that any call on a
            // disposed client throws COMException.
            using (var client = new ComAppServerClient())
            {
                // Host and port go in as strings. A failed login comes back as a non-zero result
                // and a message, and the tests show an unreachable server gives 1 as well.
                client.Set_Appserver(args[0], args[1]);
                object data;
                string error;
                int login = client.ProgramLogin(new object[] { args[2], args[3] }, out data, out error);
                if (login != 0)
                {
                    Console.WriteLine("ProgramLogin: " + login + " " + error);
                    return 1;
                }
                Console.WriteLine("ProgramLogin: " + login + " " + ((object[])data)[0]);

                client.AsignaEmpresa(new object[] { "01" });
                int errorCount;
                object ownerData = null;
                object applied = client.AS_ApplyUpdates("Empleados", "1;Ana", -1, out errorCount, ref ownerData);
                Console.WriteLine("AS_ApplyUpdates: " + applied.GetType().Name + ", errors " + errorCount);
                int recsOut;
                // DBNull.Value stands for no parameters; the tests show it comes back as an empty
                // string.
                object parameters = DBNull.Value;
                object records = client.AS_GetRecords("Empleados", -1, out recsOut, 0, null, ref parameters, ref ownerData);
                Console.WriteLine("AS_GetRecords: " + recsOut + " records: " + records);
                Console.WriteLine("BuscarFechaServidor: " + client.BuscarFechaServidor());
                int sql = client.EjecutarSQL(new object[] { "SELECT 1" }, out data, out error);
                Console.WriteLine("EjecutarSQL: " + sql + " " + ((object[])data)[0] + error);
            }
            return 0;
        }
    }
}
