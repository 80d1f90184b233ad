/*
 * Base banner adaptor whose virtual members return null or false, or do nothing. Each subclass
 * overrides them to wrap one ad network's banner.
 */
using UnityEngine;

namespace Pririmex
{
    public class AdBannerAdaptor : MonoBehaviour
    {
        public virtual string GetAdName()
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

        public virtual void Hide()
        {
        }
    }
}
