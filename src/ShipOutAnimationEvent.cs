/*
 * Animation event handlers that play the warp engine and warp flight sounds, ignoring their string
 * argument.
 */
using UnityEngine;

public class ShipOutAnimationEvent : MonoBehaviour {

    public void EngineCharge(string s){
        InGameSound.Instance.ShipEngineWarp();
    }

    public void FlyOut(string s){
        InGameSound.Instance.ShipWarpFlight();
    }
}
