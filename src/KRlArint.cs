/*
 * Exposes a remote service to COM clients. Each public method casts the COM variant arguments to
 * the object arrays the service contract expects, calls the operation of the same name on one
 * shared channel, and turns failures into a COMException. Set_Appserver must be called first,
 * because it builds that channel and saves its two values. ProgramLogin then saves its own input,
 * and InicializaServer uses these saved values to rebuild the channel and log in again after a
 * failure on the wire. Some methods repeat the failed call once after that relogin. The others
 * raise at once, often appending the fixed relogin text to the exception type name.
 */
namespace KRlArintBD
{
    using System;
    using System.Runtime.InteropServices;
    using KRlArintBD.ServiceReference;
    using System.ServiceModel;
    [ComVisible(true)]
    [ProgId("KRlArintBD.KRlArint")]
    [Guid("09A5A70E-1CD5-4177-959A-B11E91522A58")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class KRlArint : IKRlArint, Midas.IAppServer, IDisposable
    {
        /// <summary>
        /// The channel every call goes through. It is null until Set_Appserver runs, so a call made
        /// earlier throws a NullReferenceException inside its try block, and the general handler
        /// turns that into a COMException.
        /// </summary>
        private IKRlArintWCF com;
        /// <summary>
        /// Text appended after the exception type name when a channel failure or timeout is
        /// reported rather than retried. It asks the user to log in again after a period of
        /// inactivity.
        /// </summary>
        String Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        /// <summary>
        /// Raw input of the latest ProgramLogin call. InicializaServer passes it back in to repeat
        /// the same login on a new channel.
        /// </summary>
        private object g_data_in;
        /// <summary>
        /// Output of the latest login made through InicializaServer. If it holds an int, the login
        /// did not reach the server.
        /// </summary>
        private object g_data_out;
        /// <summary>
        /// Error text of the latest relogin, raised by InicializaServer when that login fails.
        /// </summary>
        private string g_Txterror;
        /// <summary>
        /// The first of the two values last given to Set_Appserver, kept so that InicializaServer
        /// can rebuild the same channel.
        /// </summary>
        private string g_valueA;
        /// <summary>
        /// The second of the two values last given to Set_Appserver, kept for the same reason.
        /// </summary>
        private string g_valueB;
        /// <summary>
        /// Rebuilds the channel from the last saved endpoint values and logs in again with the last
        /// input given to ProgramLogin. A fresh channel has no server session, so the login is
        /// repeated before any retry. A return of 1 from ProgramLogin counts as a failed login and
        /// its error text is raised; so does a server that can't be reached, which ProgramLogin
        /// reports as 0 with the integer 0 as data.
        /// </summary>
        private void InicializaServer()
        {
            this.Set_Appserver(g_valueA, g_valueB);
            if (this.ProgramLogin(this.g_data_in, out this.g_data_out, out this.g_Txterror) == 1 || this.g_data_out is int)
            {
                throw new COMException(this.g_Txterror);
            }
        }
        /// <summary>
        /// Sends a delta to the service. A service fault is raised with its own text. A channel
        /// failure or a timeout leads to one relogin and one repeated call. A null result is
        /// returned as DBNull.Value, so the COM caller gets a Null variant rather than an Empty
        /// one.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            // FaultException derives from CommunicationException, so its handler has to stay ahead
            // of the CommunicationException one. Otherwise a fault returned by the service would
            // trigger a reconnect and retry instead of being raised.
            try
            {
                object resultado = this.com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (resultado == null)
                {
                    return DBNull.Value;
                }
                return resultado;
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (CommunicationException)
            {
                // The retry runs inside the catch block. If the relogin or the repeated call
                // fails, the sibling handlers below never see it, and that exception reaches the
                // caller without being wrapped in a COMException.
                this.InicializaServer();
                object resultado = this.com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (resultado == null)
                {
                    return DBNull.Value;
                }
                return resultado;
            }
            catch (TimeoutException)
            {
                // Unlike most other methods, this one retries a timeout after a relogin, just as
                // it does a channel failure.
                this.InicializaServer();
                object resultado = this.com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (resultado == null)
                {
                    return DBNull.Value;
                }
                return resultado;
            }
            catch (Exception exception2)
            {
                // Any other exception, such as a failed cast, is raised with its type name joined
                // directly to its message.
                throw new COMException(exception2.GetType().FullName + exception2.Message);
            }
        }

        /// <summary>
        /// A DBNull argument becomes a one-element array holding an empty string, because the
        /// contract takes an object array. Any other value must already be an object array. The
        /// cast happens before the try block, so a value of the wrong type escapes as an
        /// InvalidCastException rather than a COMException.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] args;
            if (!(Data is DBNull))
            {
                args = (object[]) Data;
            }
            else
            {
                args =new object[]{""};
            }
            try
            {
                return this.com.AS_DataRequest(ProviderName, args);
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (CommunicationException)
            {
                // Only a channel failure gets a relogin and retry here. A timeout is reported with
                // the relogin text instead.
                this.InicializaServer();
                return this.com.AS_DataRequest(ProviderName, args);
            }
            catch (TimeoutException exception2)
            {
                throw new COMException(exception2.GetType().FullName + this.Message);
            }
            catch (Exception exception3)
            {
                throw new COMException(exception3.GetType().FullName + exception3.Message);
            }
        }
        /// <summary>
        /// Casts the input to an object array and forwards it with no retry. A channel failure or
        /// timeout is raised as the type name, two spaces and the relogin text, and no reconnect is
        /// attempted here.
        /// </summary>
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] args = (object[]) pDataIN;
                this.com.AsignaEmpresa(args);
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (CommunicationException exception2)
            {
                throw new COMException(exception2.GetType().FullName + "  " + this.Message);
            }
            catch (TimeoutException exception3)
            {
                throw new COMException(exception3.GetType().FullName + "  " + this.Message);
            }
            catch (Exception exception4)
            {
                throw new COMException(exception4.GetType().FullName + "  " + exception4.Message);
            }
        }

        /// <summary>
        /// Casts the program array, calls the service and hands the service's output array back
        /// through pDataOUT. Failures are mapped as in AsignaEmpresa, without a relogin.
        /// </summary>
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] outArray;
                object[] args = (object[]) pArrPrograma;
                this.com.BuscarPathProgramaArreglo(args, pStParams, pStTipUsua, pStCodUsua, out outArray);
                pDataOUT = outArray;
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (CommunicationException exception2)
            {
                throw new COMException(exception2.GetType().FullName + "  " + this.Message);
            }
            catch (TimeoutException exception3)
            {
                throw new COMException(exception3.GetType().FullName + "  " + this.Message);
            }
            catch (Exception exception4)
            {
                throw new COMException(exception4.GetType().FullName + "  " + exception4.Message);
            }
        }

        /// <summary>
        /// Passes the code string straight to the service. Failures are mapped as in AsignaEmpresa,
        /// without a relogin.
        /// </summary>
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                this.com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (CommunicationException exception2)
            {
                throw new COMException(exception2.GetType().FullName + "  " + this.Message);
            }
            catch (TimeoutException exception3)
            {
                throw new COMException(exception3.GetType().FullName + "  " + this.Message);
            }
            catch (Exception exception4)
            {
                throw new COMException(exception4.GetType().FullName + "  " + exception4.Message);
            }
        }
        /// <summary>
        /// OwnerData goes to the service by ref and receives whatever comes back. A channel failure
        /// leads to one relogin and retry, while a timeout is raised with the relogin text.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return this.com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (CommunicationException)
            {
                this.InicializaServer();
                return this.com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException exception2)
            {
                throw new COMException(exception2.GetType().FullName + this.Message);
            }
            catch (Exception exception3)
            {
                throw new COMException(exception3.GetType().FullName + exception3.Message);
            }
        }
        /// <summary>
        /// Follows the same error pattern as AS_GetParams, but has no arguments to marshal.
        /// </summary>
        public object AS_GetProviderNames()
        {
            try
            {
                return this.com.AS_GetProviderNames();
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (CommunicationException)
            {
                this.InicializaServer();
                return this.com.AS_GetProviderNames();
            }
            catch (TimeoutException exception2)
            {
                throw new COMException(exception2.GetType().FullName + this.Message);
            }
            catch (Exception exception3)
            {
                throw new COMException(exception3.GetType().FullName + exception3.Message);
            }
        }
        /// <summary>
        /// Normalizes the COM arguments before the call. A null command text becomes an empty
        /// string, and Params is always handed over as an object array.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            object[] objArray;
            if (CommandText == null)
            {
                CommandText = "";
            }
            // Example: a DBNull Params first becomes an empty string. That is not an array, so the
            // else branch sends the array {""}. A Params already holding {5, "A"} passes through
            // unchanged, and a single scalar such as 7 is wrapped as {7}.
            if (Params is DBNull)
            {
                Params = "";
            }
            if ((Params is object[]) & !(Params is DBNull))
            {
                objArray = (object[]) Params;
            }
            else
            {
                objArray = new object[1];
                objArray[0] = Params;
            }
            try
            {
                object resultado = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref objArray, ref OwnerData);
                // Params is reset to an empty string after each call that succeeds. Whatever array
                // the service returns by ref in objArray is therefore not passed back to the
                // caller.
                Params = "";
                return resultado;
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (CommunicationException)
            {
                this.InicializaServer();
                object resultado = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref objArray, ref OwnerData);
                Params = "";
                return resultado;
            }
            catch (TimeoutException)
            {
                // As in AS_ApplyUpdates, a timeout also leads to a relogin and a repeated call.
                this.InicializaServer();
                object resultado = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref objArray, ref OwnerData);
                Params = "";
                return resultado;
            }
            catch (Exception exception2)
            {
                throw new COMException(exception2.GetType().FullName + exception2.Message);
            }
        }

        /// <summary>
        /// Never retries. A channel failure is raised with only its message, and a timeout with its
        /// type name plus the relogin text. Params and OwnerData are passed by ref, so the caller
        /// receives whatever the service sends back.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                this.com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (CommunicationException exception2)
            {
                throw new COMException(exception2.Message);
            }
            catch (TimeoutException exception3)
            {
                throw new COMException(exception3.GetType().FullName + this.Message);
            }
            catch (Exception exception4)
            {
                throw new COMException(exception4.GetType().FullName + exception4.Message);
            }
        }

        public void Dispose()
        {
            if (this.com != null)
            {
                // A faulted WCF channel throws if it is closed, so it is aborted instead. Any
                // other channel is closed normally, which ends its session.
                if (((IClientChannel) this.com).State == CommunicationState.Faulted)
                {
                    ((IClientChannel) this.com).Abort();
                }
                else
                {
                    ((IClientChannel) this.com).Close();
                }
                
            }
        }

        /// <summary>
        /// Returns the service's result code, and passes its output array and error text back to
        /// the caller. A channel failure or a timeout causes one relogin, after which the input is
        /// cast again and the call is repeated once.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            object[] args;
            object[] outArray;
            int num;
            try
            {
                args = (object[]) pDataIN;
                num = this.com.EjecutarSQL(args, out outArray, out pStError);
                pDataOUT = outArray;
                return num;
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (CommunicationException)
            {
                this.InicializaServer();
                args = (object[]) pDataIN;
                num = this.com.EjecutarSQL(args, out outArray, out pStError);
                pDataOUT = outArray;
                return num;
            }
            catch (TimeoutException)
            {
                this.InicializaServer();
                args = (object[]) pDataIN;
                num = this.com.EjecutarSQL(args, out outArray, out pStError);
                pDataOUT = outArray;
                return num;
            }
            catch (Exception exception2)
            {
                throw new COMException(exception2.GetType().FullName + "  " + exception2.Message);
            }
        }
        /// <summary>
        /// DBNull input becomes {""}, as in AS_DataRequest, and here too the cast happens before
        /// the try block. No failure is retried. A channel failure or timeout is raised as the type
        /// name followed directly by the relogin text.
        /// </summary>
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] args;
            if (pDataIN is DBNull)
            {
                args =new object[]{""};
            }
            else
            {
                args = (object[]) pDataIN;
            }
            try
            {
                object[] outArray;
                int num = this.com.Generic(args, out outArray);
                pDataOUT = outArray;
                return num;
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (CommunicationException exception2)
            {
                throw new COMException(exception2.GetType().FullName + this.Message);
            }
            catch (TimeoutException exception4)
            {
                throw new COMException(exception4.GetType().FullName + this.Message);
            }
            catch (Exception exception5)
            {
                throw new COMException(exception5.GetType().FullName + exception5.Message);
            }
        }
        /// <summary>
        /// Returns the service's integer result for the input, which is cast to an object array
        /// first. Failures are mapped as in AsignaEmpresa, without a relogin.
        /// </summary>
        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] args = (object[]) pDataIN;
                return this.com.GenerarRMT(args);
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (CommunicationException exception2)
            {
                throw new COMException(exception2.GetType().FullName + "  " + this.Message);
            }
            catch (TimeoutException exception3)
            {
                throw new COMException(exception3.GetType().FullName + "  " + this.Message);
            }
            catch (Exception exception4)
            {
                throw new COMException(exception4.GetType().FullName + "  " + exception4.Message);
            }
        }
        /// <summary>
        /// Returns the date and time as the service reports them, not the local clock. No relogin
        /// is attempted on failure.
        /// </summary>
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return this.com.BuscarFechaServidor();
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (CommunicationException exception2)
            {
                throw new COMException(exception2.GetType().FullName + "  " + this.Message);
            }
            catch (TimeoutException exception3)
            {
                throw new COMException(exception3.GetType().FullName + "  " + this.Message);
            }
            catch (Exception exception4)
            {
                throw new COMException(exception4.GetType().FullName + "  " + exception4.Message);
            }
        }
        /// <summary>
        /// Forwards the row unchanged. Only a channel failure gets one relogin and retry, while a
        /// timeout is raised with the relogin text.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return this.com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (CommunicationException)
            {
                this.InicializaServer();
                return this.com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException exception2)
            {
                throw new COMException(exception2.GetType().FullName + this.Message);
            }
            catch (Exception exception3)
            {
                throw new COMException(exception3.GetType().FullName + exception3.Message);
            }
        }
        /// <summary>
        /// Saves the raw input before casting it, so the input is kept even if the cast or the call
        /// then fails. A later relogin repeats this exact login. The service's integer result is
        /// returned as it is.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                this.g_data_in = p_data_in;
                object[] args = (object[]) p_data_in;
                object[] pDataOUT;
                int num = this.com.ProgramLogin(args, out pDataOUT, out p_txtError);
                p_data_out = pDataOUT;
                return num;
            }
            catch (FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (CommunicationException exception2)
            {
                // A communication failure or timeout returns 0 with the exception text instead of
                // raising, and p_data_out is set to the integer 0, which InicializaServer also takes
                // as a failed relogin.
                p_data_out = 0;
                p_txtError = exception2.Message;
                return 0;
            }
            catch (TimeoutException exception3)
            {
                p_data_out = 0;
                p_txtError = exception3.Message;
                return 0;
            }
            catch (Exception exception4)
            {
                // Unlike the other methods, a general failure here is raised with only its
                // message, without the type name.
                throw new COMException(exception4.Message);
            }
        }
        /// <summary>
        /// Saves both values so a reconnect can rebuild the same channel. The previous channel, if
        /// any, is aborted before it is replaced, since it is often faulted.
        /// </summary>
        public void Set_Appserver(string valueA, string valueB)
        {
            if (this.com != null)
            {
                ((IClientChannel) this.com).Abort();
            }
            this.g_valueA = valueA;
            this.g_valueB = valueB;
            // Dispose and Set_Appserver both cast this channel to IClientChannel, so whatever the
            // wrapper's Channel returns must support that cast.
            this.com = new KactusDiscovery.ServiceWrapper<IKRlArintWCF>(valueA, valueB).Channel;
        }
        private void OnChannelFaulted(object sender, EventArgs e)
        {

        }
    }
}
