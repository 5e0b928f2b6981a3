// Stand-in for the original project's generated resource class (StringResource.resx): UI texts and settings
namespace Win.Client.Resources
{
    using System.Resources;

    /// <summary>
    /// 界面文字资源（另含输入框名称、手机号正则、短信接口成功码、退出类型）
    /// </summary>
    public class StringResource
    {
        private static ResourceManager resourceMan;

        private static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Win.Client.Resources.StringResource", typeof(StringResource).Assembly);
                }
                return resourceMan;
            }
        }

        public static string DynamicPwdResCode { get { return ResourceManager.GetString("DynamicPwdResCode"); } }
        public static string HelpDhcp { get { return ResourceManager.GetString("HelpDhcp"); } }
        public static string HelpLan { get { return ResourceManager.GetString("HelpLan"); } }
        public static string HelpMao { get { return ResourceManager.GetString("HelpMao"); } }
        public static string HelpPcInternet { get { return ResourceManager.GetString("HelpPcInternet"); } }
        public static string HelpPcWifi { get { return ResourceManager.GetString("HelpPcWifi"); } }
        public static string LoginDetectDHCP { get { return ResourceManager.GetString("LoginDetectDHCP"); } }
        public static string LoginDetectLan { get { return ResourceManager.GetString("LoginDetectLan"); } }
        public static string LoginDetectService { get { return ResourceManager.GetString("LoginDetectService"); } }
        public static string LoginDetectSuccess { get { return ResourceManager.GetString("LoginDetectSuccess"); } }
        public static string LoginDetectUpdater { get { return ResourceManager.GetString("LoginDetectUpdater"); } }
        public static string LoginEmployeeAccount { get { return ResourceManager.GetString("LoginEmployeeAccount"); } }
        public static string LoginEmployeePassword { get { return ResourceManager.GetString("LoginEmployeePassword"); } }
        public static string LoginErrorBas { get { return ResourceManager.GetString("LoginErrorBas"); } }
        public static string LoginErrorDHCP { get { return ResourceManager.GetString("LoginErrorDHCP"); } }
        public static string LoginErrorIPError { get { return ResourceManager.GetString("LoginErrorIPError"); } }
        public static string LoginErrorNoLan { get { return ResourceManager.GetString("LoginErrorNoLan"); } }
        public static string LoginErrorNoLanWifiOpen { get { return ResourceManager.GetString("LoginErrorNoLanWifiOpen"); } }
        public static string LoginErrorNullWifi { get { return ResourceManager.GetString("LoginErrorNullWifi"); } }
        public static string LoginErrorTwoLan { get { return ResourceManager.GetString("LoginErrorTwoLan"); } }
        public static string LoginErrorUpdater { get { return ResourceManager.GetString("LoginErrorUpdater"); } }
        public static string LoginNullError { get { return ResourceManager.GetString("LoginNullError"); } }
        public static string LoginPhoneError { get { return ResourceManager.GetString("LoginPhoneError"); } }
        public static string LoginPwdFalise { get { return ResourceManager.GetString("LoginPwdFalise"); } }
        public static string LoginPwdFaliseNode { get { return ResourceManager.GetString("LoginPwdFaliseNode"); } }
        public static string LoginPwdSuccess { get { return ResourceManager.GetString("LoginPwdSuccess"); } }
        public static string MainAddress { get { return ResourceManager.GetString("MainAddress"); } }
        public static string MainDownload { get { return ResourceManager.GetString("MainDownload"); } }
        public static string MainLable { get { return ResourceManager.GetString("MainLable"); } }
        public static string MainOffLine { get { return ResourceManager.GetString("MainOffLine"); } }
        public static string MainQuestion { get { return ResourceManager.GetString("MainQuestion"); } }
        public static string MainSuper { get { return ResourceManager.GetString("MainSuper"); } }
        public static string MainTimeLong { get { return ResourceManager.GetString("MainTimeLong"); } }
        public static string QuitOnline { get { return ResourceManager.GetString("QuitOnline"); } }
        public static string RegExLoginPhone { get { return ResourceManager.GetString("RegExLoginPhone"); } }
    }
}
