/*
 * Declares the COM-visible contract, under a fixed interface GUID, that the KRlArint class
 * implements by forwarding each call to the remote service. Set_Appserver has to run before the
 * other calls, because it builds the channel they use.
 */
namespace KRlArintBD
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("6737DA88-F88F-4BCA-96EE-ADFDA3607E89"), ComVisible(true)]
    public interface IKRlArint
    {
        void Set_Appserver(string valueA, string valueB);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
}
