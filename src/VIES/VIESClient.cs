namespace Oferent.VIES {
    using System;

    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CheckCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CheckCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class VIESClient : System.ServiceModel.ClientBase<IVIES>, IVIES {
        
        private System.ServiceModel.ClientBase<IVIES>.BeginOperationDelegate onBeginCheckDelegate;
        private System.ServiceModel.ClientBase<IVIES>.EndOperationDelegate onEndCheckDelegate;
        private System.Threading.SendOrPostCallback onCheckCompletedDelegate;
        private System.ServiceModel.ClientBase<IVIES>.BeginOperationDelegate onBeginOpenDelegate;
        private System.ServiceModel.ClientBase<IVIES>.EndOperationDelegate onEndOpenDelegate;
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        private System.ServiceModel.ClientBase<IVIES>.BeginOperationDelegate onBeginCloseDelegate;
        private System.ServiceModel.ClientBase<IVIES>.EndOperationDelegate onEndCloseDelegate;
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public VIESClient() {
        }
        
        public VIESClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public VIESClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public VIESClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public VIESClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCooki" +
                            "eContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<CheckCompletedEventArgs> CheckCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IVIES.BeginCheck(string countryCode, string vatNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheck(countryCode, vatNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string IVIES.EndCheck(System.IAsyncResult result) {
            return base.Channel.EndCheck(result);
        }
        
        private System.IAsyncResult OnBeginCheck(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string countryCode = ((string)(inValues[0]));
            string vatNumber = ((string)(inValues[1]));
            return ((IVIES)(this)).BeginCheck(countryCode, vatNumber, callback, asyncState);
        }
        
        private object[] OnEndCheck(System.IAsyncResult result) {
            string retVal = ((IVIES)(this)).EndCheck(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCheckCompleted(object state) {
            if ((this.CheckCompleted != null)) {
                System.ServiceModel.ClientBase<IVIES>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IVIES>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckCompleted(this, new CheckCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CheckAsync(string countryCode, string vatNumber) {
            this.CheckAsync(countryCode, vatNumber, null);
        }
        
        public void CheckAsync(string countryCode, string vatNumber, object userState) {
            if ((this.onBeginCheckDelegate == null)) {
                this.onBeginCheckDelegate = new System.ServiceModel.ClientBase<IVIES>.BeginOperationDelegate(this.OnBeginCheck);
            }
            if ((this.onEndCheckDelegate == null)) {
                this.onEndCheckDelegate = new System.ServiceModel.ClientBase<IVIES>.EndOperationDelegate(this.OnEndCheck);
            }
            if ((this.onCheckCompletedDelegate == null)) {
                this.onCheckCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckCompleted);
            }
            base.InvokeAsync(this.onBeginCheckDelegate, new object[] {
                        countryCode,
                        vatNumber}, this.onEndCheckDelegate, this.onCheckCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<IVIES>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IVIES>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<IVIES>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<IVIES>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<IVIES>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IVIES>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<IVIES>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<IVIES>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override IVIES CreateChannel() {
            return new VIESClientChannel(this);
        }
        
        private class VIESClientChannel : System.ServiceModel.ClientBase<IVIES>.ChannelBase<IVIES>, IVIES {
            
            public VIESClientChannel(System.ServiceModel.ClientBase<IVIES> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginCheck(string countryCode, string vatNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = countryCode;
                _args[1] = vatNumber;
                System.IAsyncResult _result = base.BeginInvoke("Check", _args, callback, asyncState);
                return _result;
            }
            
            public string EndCheck(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("Check", _args, result)));
                return _result;
            }
        }
    }
}
