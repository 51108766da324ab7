/*
 * Shows a two-button native alert through EtceteraAndroid and reports the pressed button to the
 * caller as an index into the buttons array. Show stores the caller's callback and a closure that
 * maps the clicked button text to its index. The handlers hooked up in the static constructor run
 * that closure once and then clear it, so only one alert can be pending at a time.
 */
using UnityEngine;
using System;

public static class AMAlerts {
    private static System.Action<string> _clickCallback;
    public delegate void DeferredResultDelegate(int value);
    private static DeferredResultDelegate clickedButtonAtIndexCallback;
    
    public static SHOW_ERROR Show(string title, string text, string[] buttons,  DeferredResultDelegate callback) {
        if(callback == null) {
            return SHOW_ERROR.NO_CALLBACK;
        }
        if(null != clickedButtonAtIndexCallback) {
            return SHOW_ERROR.PREVIOUS_PROCESSING;
        }
        clickedButtonAtIndexCallback = callback;
         _clickCallback = delegate(string button) {
            int buttonIndex = 0;
            // The first entry equal to the clicked text wins. A cancel passes null, which matches
            // no non-null entry, so the index stays 0.
            for(int i = 0; i < buttons.Length; ++i) {
                if(buttons[i] == button) {
                    buttonIndex = i;
                    break;
                }
            }
            ClickedButtonAtIndex(buttonIndex);
        };

       // buttons must hold at least two entries, because buttons[1] and buttons[0] are passed in
       // that order.
       EtceteraAndroid.showAlert(title, text, buttons[1], buttons[0]);
        
        return SHOW_ERROR.OK;
    }
    
    static private void ClickedButtonAtIndex(int buttonIndex) {
        if(null != clickedButtonAtIndexCallback) {
	        clickedButtonAtIndexCallback(buttonIndex);
        }
		clickedButtonAtIndexCallback = null;
    }
    
    static AMAlerts() {
        EtceteraAndroidManager.alertButtonClickedEvent += (button) => {
            if(null != _clickCallback) {
                _clickCallback(button);      
            }
            _clickCallback = null;
        };
        
        EtceteraAndroidManager.alertCancelledEvent += () => {
            if(null != _clickCallback) {
                _clickCallback(null);                
            }
            _clickCallback = null;
        };
    }
}
