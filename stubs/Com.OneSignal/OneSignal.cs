// Stand-in for the OneSignal SDK (Com.OneSignal, not served here): this device's push player id is
// a generated id that stays the same for the whole run; IdsAvailable hands it back asynchronously,
// as the SDK does once it has registered with the push service.
using System;
using System.Threading.Tasks;

namespace Com.OneSignal
{
    public delegate void IdsAvailableCallback(string playerID, string pushToken);

    public class OneSignal
    {
        static readonly Lazy<OneSignal> actual = new Lazy<OneSignal>(() => new OneSignal());

        readonly string playerId = Guid.NewGuid().ToString();

        public static OneSignal Current => actual.Value;

        public void IdsAvailable(IdsAvailableCallback inIdsAvailable)
        {
            if (inIdsAvailable == null)
                return;
            Task.Run(() => inIdsAvailable(playerId, null));
        }
    }
}
