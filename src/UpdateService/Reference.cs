/*
 * Client proxy for a SOAP update web service with four operations: update availability, latest
 * installer download URL, news and alerts text, and latest upgrade. Each operation has a blocking
 * form that returns results and writes ref parameters back. It also has asynchronous forms whose
 * completion passes through a lazily created callback into a typed event whose args expose the
 * same results. The endpoint comes from application settings. The Url and UseDefaultCredentials
 * wrappers cooperate so that default credentials switched on automatically for a local endpoint
 * are switched off again when the address moves elsewhere.
 */
namespace Ralnenex.Payclock.AutoRecoveryTool.UpdateService {
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="UpdateWebServiceSoap", Namespace="http://tempuri.org/")]
    public partial class UpdateWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Completion callbacks for the four async operations. Each one is created on the first
        /// call of its async method and reused by later calls.
        /// </summary>
        private System.Threading.SendOrPostCallback ApplicationUpdateAvailableOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestInstallerDownloadUrlOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNewsAndAlertsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestUpgradeOperationCompleted;
        
        /// <summary>
        /// True once a caller chose credentials, or when the starting URL wasn't local. False only
        /// while the constructor's own automatic choice for a local URL stands, which is the one
        /// case the Url setter may undo.
        /// </summary>
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public UpdateWebService() {
            // Assigning through this.Url runs the overriding setter, but base.Url has no address
            // yet, so the local check returns false and credentials are untouched on this first
            // assignment.
            this.Url = global::Ralnenex.Payclock.AutoRecoveryTool.Properties.Settings.Default.Auto_Recovery_Tool_UpdateService_UpdateWebService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                // This goes through the new UseDefaultCredentials setter, which marks the choice
                // as explicit, so the next line must follow it to reset the flag to false.
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                // For a non-local starting URL the flag is set, so later Url changes never alter
                // credentials.
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                // Turns default credentials off only when moving from a local endpoint to a
                // non-local one while the constructor's automatic choice still stands. Starting on
                // localhost port 8080 and then setting a remote host clears them, but not if a
                // caller set UseDefaultCredentials in between.
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    // Writes the base property directly so the flag stays false. A later move back
                    // to a local URL does not turn credentials on again, because the current URL
                    // is then not local.
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                // Any caller assignment, even of the current value, marks the choice as explicit
                // and stops the Url setter from changing it afterwards.
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event ApplicationUpdateAvailableCompletedEventHandler ApplicationUpdateAvailableCompleted;
        
        /// <remarks/>
        public event GetLatestInstallerDownloadUrlCompletedEventHandler GetLatestInstallerDownloadUrlCompleted;
        
        /// <remarks/>
        public event GetNewsAndAlertsCompletedEventHandler GetNewsAndAlertsCompleted;
        
        /// <remarks/>
        public event GetLatestUpgradeCompletedEventHandler GetLatestUpgradeCompleted;
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ApplicationUpdateAvailable", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ApplicationUpdateResult ApplicationUpdateAvailable(string versionString, string serialNumber, int programCode, int applicationCode, bool isX64, ref string filename) {
            // Blocking call. Arguments go in the operation's parameter order, and filename is sent
            // with its current value and then overwritten with the value the service returns.
            object[] results = this.Invoke("ApplicationUpdateAvailable", new object[] {
                        versionString,
                        serialNumber,
                        programCode,
                        applicationCode,
                        isX64,
                        filename});
            // Invoke's array holds the return value at index 0 and the ref parameter's new value
            // at index 1. The casts throw if the reply's types don't match.
            filename = ((string)(results[1]));
            return ((ApplicationUpdateResult)(results[0]));
        }
        
        /// <remarks/>
        public void ApplicationUpdateAvailableAsync(string versionString, string serialNumber, int programCode, int applicationCode, bool isX64, string filename) {
            // The overload without user state passes null, so calls made this way cannot be told
            // apart in the completion event.
            this.ApplicationUpdateAvailableAsync(versionString, serialNumber, programCode, applicationCode, isX64, filename, null);
        }
        
        /// <remarks/>
        public void ApplicationUpdateAvailableAsync(string versionString, string serialNumber, int programCode, int applicationCode, bool isX64, string filename, object userState) {
            // Creates the callback once and reuses it. It only forwards to the event, so every
            // pending call can share it.
            if ((this.ApplicationUpdateAvailableOperationCompleted == null)) {
                this.ApplicationUpdateAvailableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnApplicationUpdateAvailableOperationCompleted);
            }
            // The ref parameter is passed by value here. Its returned value arrives only through
            // the event args' filename property, and userState comes back unchanged in those args.
            this.InvokeAsync("ApplicationUpdateAvailable", new object[] {
                        versionString,
                        serialNumber,
                        programCode,
                        applicationCode,
                        isX64,
                        filename}, this.ApplicationUpdateAvailableOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when an async call finishes; with no handler attached the result is discarded. The
        /// argument is cast to the library's completion args to take their results, error, cancel
        /// flag and user state.
        /// </summary>
        private void OnApplicationUpdateAvailableOperationCompleted(object arg) {
            if ((this.ApplicationUpdateAvailableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ApplicationUpdateAvailableCompleted(this, new ApplicationUpdateAvailableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLatestInstallerDownloadUrl", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLatestInstallerDownloadUrl(int programCode, int applicationCode, bool isX86, ref System.DateTime UploadTime, ref string BuildVersion) {
            // isX86 is sent as given. UploadTime and BuildVersion are sent and then replaced from
            // indices 1 and 2 of the reply, with the URL string itself at index 0.
            object[] results = this.Invoke("GetLatestInstallerDownloadUrl", new object[] {
                        programCode,
                        applicationCode,
                        isX86,
                        UploadTime,
                        BuildVersion});
            // Unboxing to DateTime throws if this reply slot is null, unlike the string casts,
            // which pass null through.
            UploadTime = ((System.DateTime)(results[1]));
            BuildVersion = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetLatestInstallerDownloadUrlAsync(int programCode, int applicationCode, bool isX86, System.DateTime UploadTime, string BuildVersion) {
            this.GetLatestInstallerDownloadUrlAsync(programCode, applicationCode, isX86, UploadTime, BuildVersion, null);
        }
        
        /// <remarks/>
        public void GetLatestInstallerDownloadUrlAsync(int programCode, int applicationCode, bool isX86, System.DateTime UploadTime, string BuildVersion, object userState) {
            if ((this.GetLatestInstallerDownloadUrlOperationCompleted == null)) {
                this.GetLatestInstallerDownloadUrlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLatestInstallerDownloadUrlOperationCompleted);
            }
            // Only the current values of UploadTime and BuildVersion are sent; their returned
            // values are read from GetLatestInstallerDownloadUrlCompletedEventArgs.
            this.InvokeAsync("GetLatestInstallerDownloadUrl", new object[] {
                        programCode,
                        applicationCode,
                        isX86,
                        UploadTime,
                        BuildVersion}, this.GetLatestInstallerDownloadUrlOperationCompleted, userState);
        }
        
        private void OnGetLatestInstallerDownloadUrlOperationCompleted(object arg) {
            if ((this.GetLatestInstallerDownloadUrlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args keep the whole results array and index into it only when a
                // property is read, so errors surface at that read.
                this.GetLatestInstallerDownloadUrlCompleted(this, new GetLatestInstallerDownloadUrlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetNewsAndAlerts", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetNewsAndAlerts(string versionString, string serialNumber, int programCode, int applicationCode) {
            // No ref parameters, so the reply holds just the returned text at index 0.
            object[] results = this.Invoke("GetNewsAndAlerts", new object[] {
                        versionString,
                        serialNumber,
                        programCode,
                        applicationCode});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetNewsAndAlertsAsync(string versionString, string serialNumber, int programCode, int applicationCode) {
            this.GetNewsAndAlertsAsync(versionString, serialNumber, programCode, applicationCode, null);
        }
        
        /// <remarks/>
        public void GetNewsAndAlertsAsync(string versionString, string serialNumber, int programCode, int applicationCode, object userState) {
            // Same lazy, once-only callback creation as the other async operations.
            if ((this.GetNewsAndAlertsOperationCompleted == null)) {
                this.GetNewsAndAlertsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNewsAndAlertsOperationCompleted);
            }
            this.InvokeAsync("GetNewsAndAlerts", new object[] {
                        versionString,
                        serialNumber,
                        programCode,
                        applicationCode}, this.GetNewsAndAlertsOperationCompleted, userState);
        }
        
        private void OnGetNewsAndAlertsOperationCompleted(object arg) {
            if ((this.GetNewsAndAlertsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetNewsAndAlertsCompleted(this, new GetNewsAndAlertsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLatestUpgrade", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ApplicationUpdateResult GetLatestUpgrade(int updateManagerMajorVersion, int programCode, int applicationCode, bool isX86, ref string filename, ref string version) {
            // updateManagerMajorVersion is sent as an int. filename and version go out and are
            // replaced by indices 1 and 2 of the reply, with the update result at index 0.
            object[] results = this.Invoke("GetLatestUpgrade", new object[] {
                        updateManagerMajorVersion,
                        programCode,
                        applicationCode,
                        isX86,
                        filename,
                        version});
            // filename and version are written back before the result is cast. A failed cast on
            // index 0 therefore leaves the caller's variables already updated.
            filename = ((string)(results[1]));
            version = ((string)(results[2]));
            return ((ApplicationUpdateResult)(results[0]));
        }
        
        /// <remarks/>
        public void GetLatestUpgradeAsync(int updateManagerMajorVersion, int programCode, int applicationCode, bool isX86, string filename, string version) {
            this.GetLatestUpgradeAsync(updateManagerMajorVersion, programCode, applicationCode, isX86, filename, version, null);
        }
        
        /// <remarks/>
        public void GetLatestUpgradeAsync(int updateManagerMajorVersion, int programCode, int applicationCode, bool isX86, string filename, string version, object userState) {
            if ((this.GetLatestUpgradeOperationCompleted == null)) {
                this.GetLatestUpgradeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLatestUpgradeOperationCompleted);
            }
            // Sends the current filename and version values; the replies come back through
            // GetLatestUpgradeCompletedEventArgs instead of ref parameters.
            this.InvokeAsync("GetLatestUpgrade", new object[] {
                        updateManagerMajorVersion,
                        programCode,
                        applicationCode,
                        isX86,
                        filename,
                        version}, this.GetLatestUpgradeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Builds GetLatestUpgradeCompletedEventArgs from the same completion fields. Its filename
        /// and version properties stand in for the blocking form's ref write-back.
        /// </summary>
        private void OnGetLatestUpgradeOperationCompleted(object arg) {
            if ((this.GetLatestUpgradeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLatestUpgradeCompleted(this, new GetLatestUpgradeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            // Exposes the base method publicly. Pass the userState given to an async overload to
            // cancel that pending call.
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            // Null or empty counts as not local, which also keeps an empty string away from the
            // Uri constructor below.
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            // A string that isn't an absolute URI throws here, and the exception reaches whoever
            // set Url or built the proxy.
            System.Uri wsUri = new System.Uri(url);
            // Local means the host name localhost in any letter case and a port of 1024 or higher.
            // Port 8080 passes, the default HTTP port 80 doesn't, and a numeric loopback address
            // fails the name comparison.
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void ApplicationUpdateAvailableCompletedEventHandler(object sender, ApplicationUpdateAvailableCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ApplicationUpdateAvailableCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Reply array kept whole and read only by the properties below, after the error check.
        /// </summary>
        private object[] results;
        
        internal ApplicationUpdateAvailableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            // Error, cancel flag and user state go to the base class, which
            // RaiseExceptionIfNecessary consults.
            this.results = results;
        }
        
        /// <remarks/>
        public ApplicationUpdateResult Result {
            get {
                // RaiseExceptionIfNecessary throws when the call failed or was cancelled. Check
                // Error or Cancelled first, or expect every property read to throw.
                this.RaiseExceptionIfNecessary();
                return ((ApplicationUpdateResult)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public string filename {
            get {
                // Index 1 holds the filename the service returned, matching the blocking method's
                // ref write-back.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void GetLatestInstallerDownloadUrlCompletedEventHandler(object sender, GetLatestInstallerDownloadUrlCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetLatestInstallerDownloadUrlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetLatestInstallerDownloadUrlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Index order mirrors the blocking call: URL at 0, upload time at 1, build version
                // at 2.
                return ((string)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public System.DateTime UploadTime {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.DateTime)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string BuildVersion {
            get {
                this.RaiseExceptionIfNecessary();
                // A null BuildVersion slot returns null rather than throwing.
                return ((string)(this.results[2]));
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void GetNewsAndAlertsCompletedEventHandler(object sender, GetNewsAndAlertsCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetNewsAndAlertsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetNewsAndAlertsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Only one slot exists for this operation: the news text at index 0.
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void GetLatestUpgradeCompletedEventHandler(object sender, GetLatestUpgradeCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetLatestUpgradeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetLatestUpgradeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ApplicationUpdateResult Result {
            // Result, filename and version each check for errors separately, so reading any one of
            // them after a failure throws.
            get {
                this.RaiseExceptionIfNecessary();
                return ((ApplicationUpdateResult)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public string filename {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public string version {
            get {
                this.RaiseExceptionIfNecessary();
                // version at index 2 follows filename at index 1, the same order GetLatestUpgrade
                // writes back its ref parameters.
                return ((string)(this.results[2]));
            }
        }
    }

    /// <remarks/>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [global::System.SerializableAttribute()]
    public enum ApplicationUpdateResult {
        
        /// <remarks/>
        UpdateNotAvailable,
        
        /// <remarks/>
        UpdateAvailable,
    }
}
