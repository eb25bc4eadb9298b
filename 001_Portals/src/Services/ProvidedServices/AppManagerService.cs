/*
 * Keeps an AppLoaded flag, false at first, and an InitializeApp method that takes an optional
 * callback.
 */
using System;

namespace Portals.Services.ProvidedServices {
    public class AppManagerService {
        public bool AppLoaded { get; set; } = false;

        public void InitializeApp(Action OnComplete = null) {}
    }
}
