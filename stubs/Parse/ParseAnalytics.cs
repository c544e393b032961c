// Stand-in for the Parse SDK's ParseAnalytics (no package serves the SDK): counts app opens in
// this process instead of sending them to the server.
using System.Threading.Tasks;

namespace Parse
{
    public static class ParseAnalytics
    {
        public static int AppOpens { get; private set; }

        public static Task TrackAppOpenedAsync()
        {
            AppOpens++;
            return Task.CompletedTask;
        }
    }
}
