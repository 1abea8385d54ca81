// Stand-in: the Midas.IAppServer COM interface of the desktop client's data-access
// library (the type library of midas.dll), which no registry serves. It declares only
// the members that ComAppServerClient implements, with their COM marshalling.
namespace Midas
{
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("1AEFCC20-7A24-11D2-98B0-C69BEB4B5B6D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAppServer
    {
        [return: MarshalAs(UnmanagedType.Struct)]
        object AS_ApplyUpdates([MarshalAs(UnmanagedType.BStr)] string ProviderName, [MarshalAs(UnmanagedType.Struct)] object Delta, int MaxErrors, out int ErrorCount, [MarshalAs(UnmanagedType.Struct)] ref object OwnerData);

        [return: MarshalAs(UnmanagedType.Struct)]
        object AS_GetRecords([MarshalAs(UnmanagedType.BStr)] string ProviderName, int Count, out int RecsOut, int Options, [MarshalAs(UnmanagedType.BStr)] string CommandText, [MarshalAs(UnmanagedType.Struct)] ref object Params, [MarshalAs(UnmanagedType.Struct)] ref object OwnerData);

        [return: MarshalAs(UnmanagedType.Struct)]
        object AS_DataRequest([MarshalAs(UnmanagedType.BStr)] string ProviderName, [MarshalAs(UnmanagedType.Struct)] object Data);

        [return: MarshalAs(UnmanagedType.Struct)]
        object AS_GetProviderNames();

        [return: MarshalAs(UnmanagedType.Struct)]
        object AS_GetParams([MarshalAs(UnmanagedType.BStr)] string ProviderName, [MarshalAs(UnmanagedType.Struct)] ref object OwnerData);

        [return: MarshalAs(UnmanagedType.Struct)]
        object AS_RowRequest([MarshalAs(UnmanagedType.BStr)] string ProviderName, [MarshalAs(UnmanagedType.Struct)] object Row, int RequestType, [MarshalAs(UnmanagedType.Struct)] ref object OwnerData);

        void AS_Execute([MarshalAs(UnmanagedType.BStr)] string ProviderName, [MarshalAs(UnmanagedType.BStr)] string CommandText, [MarshalAs(UnmanagedType.Struct)] ref object Params, [MarshalAs(UnmanagedType.Struct)] ref object OwnerData);
    }
}
