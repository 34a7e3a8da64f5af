/*
 * Ad callback handler: when no ad is found it sets WinLose to 1000 and asks the map menu singleton
 * to show ads; the others only log.
 */
using UnityEngine;
using Facebook;
using Facebook.Unity;
using System.Security.Cryptography;
using ChartboostSDK;
using FyberPlugin;

public class WHandlerImpl : WPresage.IADHandler {
 
 public void OnAdNotFound(){
  AWE_trueGlobal.WinLose = 1000;
  A_menu_map.Singletone.ShowAds();
    Debug.Log ("!!!onAdNotFound");
 }
 public void OnAdFound(){
    Debug.Log ("!!!onAdFound");
 }
 public void OnAdClosed(){
   Debug.Log ("!!!onAdClosed");
 }
}
