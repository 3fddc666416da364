namespace KRlArintBD.ServiceReference {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKRlArintWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IKRlArintWCF
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlArintWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKRlArintWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) ;
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlArintWCF/AS_GetRecords", ReplyAction="http://kactus/IKRlArintWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData) ;
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlArintWCF/AS_DataRequest", ReplyAction="http://kactus/IKRlArintWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data) ;
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlArintWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKRlArintWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames() ;
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlArintWCF/AS_GetParams", ReplyAction="http://kactus/IKRlArintWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData) ;
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlArintWCF/AS_RowRequest", ReplyAction="http://kactus/IKRlArintWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) ;
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlArintWCF/AS_Execute", ReplyAction="http://kactus/IKRlArintWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) ;
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlArintWCF/ProgramLogin", ReplyAction="http://kactus/IKRlArintWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError) ;
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlArintWCF/Generic", ReplyAction="http://kactus/IKRlArintWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT) ;
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlArintWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKRlArintWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor() ;
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlArintWCF/ActualizarSalidas", ReplyAction="http://kactus/IKRlArintWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg) ;
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlArintWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKRlArintWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT) ;
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlArintWCF/GenerarRMT", ReplyAction="http://kactus/IKRlArintWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int GenerarRMT(object[] pDataIN) ;
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlArintWCF/AsignaEmpresa", ReplyAction="http://kactus/IKRlArintWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN) ;
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlArintWCF/EjecutarSQL", ReplyAction="http://kactus/IKRlArintWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError) ;
    }
}
