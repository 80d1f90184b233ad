/*
 * Base rewarded-ad adaptor with no-op virtual members. Subclasses report REWARDED through
 * completeDelegate and supply a remote-config key, which AdRewardControler uses as the adaptor's
 * identity in its lottery.
 */
using UnityEngine;

namespace Pririmex
{
    public class AdRewardAdaptor : MonoBehaviour
    {
        public enum Result
        {
            REWARDED = 0
        }

        public delegate void CompleteDelegate(Result result);

        public CompleteDelegate completeDelegate;

        public virtual string GetAdName()
        {
            return null;
        }

        public virtual string GetRemoteConfigKey()
        {
            return null;
        }

        public virtual void Initalize()
        {
        }

        public virtual bool IsReady()
        {
            return false;
        }

        public virtual void Prepare()
        {
        }

        public virtual void Show()
        {
        }
    }
}
