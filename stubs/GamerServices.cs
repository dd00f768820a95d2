// Stand-in for XNA 3.1's Microsoft.Xna.Framework.GamerServices.Guide (the storage device selector).
// There is one storage device on a PC, so the selector asks nothing: the callback runs before Begin returns.
using System;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            IAsyncResult result = Task.FromResult(state);
            callback(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return new StorageDevice();
        }
    }
}
