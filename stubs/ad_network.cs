// Stand-in for the ad network and the store, which are not rebuilt: it receives the messages that
// the menu sends to the object tagged "ads_obj" and prints what would happen.
using System;

namespace UnityEngine.Advertisements
{
    public class ad_network : MonoBehaviour
    {
        void start_ad()
        {
            Console.WriteLine("ads: a video ad would show");
        }

        void start_ad_dev()
        {
            Console.WriteLine("ads: a dev ad would show");
        }

        // the store answers unpaid: nothing is stored and ads stay
        void buy_remove_ads()
        {
            Console.WriteLine("store: remove ads not paid, ads stay");
        }
    }
}
