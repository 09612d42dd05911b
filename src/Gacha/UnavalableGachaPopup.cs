/*
 * Single-button warning popup with a fixed message: Create places it under the UI camera, and Yes
 * closes it while OnYesClicked lets callers react as well.
 */
using System;
using DRADELOR.UI;
using UnityEngine;
using UniRx;

namespace DRADELOR.Gacha
{
    public class UnavalableGachaPopup : UIPopup
    {
        [SerializeField] UILabel lblMessage;
        [SerializeField] UIButton btnYes;
        [SerializeField] UIButton btnNo;
        
        public IObservable<Unit> OnYesClicked 
        {
            get { return btnYes.OnClickAsObservable(); }
        }
        
        public static UnavalableGachaPopup Create()
        {
            var go = GameObject.Instantiate(Assets.Load<GameObject>("Prefabs/UI/Gacha/UnavalableGachaPopup"));
            go.transform.SetParent(GameObject.Find("UI Root/Camera").transform, false);
            go.transform.localScale = Vector3.one;
            return go.GetComponent<UnavalableGachaPopup>();
        }
        
        void Awake()
        {
            // Hides No, leaving Yes as the only one of the two buttons shown.
            btnNo.gameObject.SetActive(false);

            lblMessage.text = "ガシャ回数>排出可能数などの警告";

            // Pop(1) runs on every Yes click, alongside any OnYesClicked subscriber.
            btnYes.OnClickAsObservable().Subscribe(_ => Pop(1));
        }
    }
}
