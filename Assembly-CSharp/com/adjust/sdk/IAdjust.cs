/*
 * Lists the Adjust SDK calls an implementation must provide: start from a config, pause and
 * resume, toggles, event tracking, setters and ID reads.
 */
using System;

namespace com.adjust.sdk {
    public interface IAdjust {
        bool isEnabled();

        void onPause();

        void onResume();

        void sendFirstPackages();

        void setEnabled(bool enabled);

        void setOfflineMode(bool enabled);

        void setDeviceToken(string deviceToken);

        void start(AdjustConfig adjustConfig);

        void trackEvent(AdjustEvent adjustEvent);

        string getIdfa();

        void setReferrer(string referrer);

        /// <summary>
        /// Returns the ID through the callback rather than as a return value, unlike getIdfa.
        /// </summary>
        void getGoogleAdId(Action<string> onDeviceIdsRead);
    }
}
