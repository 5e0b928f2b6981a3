// Stand-in for the original project's generated resource class (Resource.resx): texts of the countdown dialog
namespace Win.Client.Resources
{
    using System.Resources;

    /// <summary>
    /// 倒计时消息框文字资源
    /// </summary>
    public class Resource
    {
        private static ResourceManager resourceMan;

        private static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Win.Client.Resources.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        public static string timetick { get { return ResourceManager.GetString("timetick"); } }
        public static string WinPortableSafe { get { return ResourceManager.GetString("WinPortableSafe"); } }
    }
}
