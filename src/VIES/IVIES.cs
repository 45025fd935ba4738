namespace Oferent.VIES {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="VIES.IVIES")]
    public interface IVIES {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IVIES/Check", ReplyAction="http://tempuri.org/IVIES/CheckResponse")]
        System.IAsyncResult BeginCheck(string countryCode, string vatNumber, System.AsyncCallback callback, object asyncState);
        
        string EndCheck(System.IAsyncResult result);
    }
}
