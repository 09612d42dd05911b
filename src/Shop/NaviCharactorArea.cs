/*
 * Holds two reactive comment strings and copies each into its label. Init must run before
 * BasicComment or LoadFinishComment is used, because both are null until then.
 */
using UnityEngine;
using DRADELOR.Model;
using UniRx;
using System;

namespace DRADELOR.Shop {
   public class NaviCharactorArea : MonoBehaviour {
      
      [SerializeField]
      UILabel basicCommentLabel;

      [SerializeField]
      UILabel loadFinishComment;

      public StringReactiveProperty BasicComment { get; private set; }
      public StringReactiveProperty LoadFinishComment { get; private set; }

      public void Init() {
         BasicComment = new StringReactiveProperty();
         BasicComment.AddTo(this);
         LoadFinishComment = new StringReactiveProperty();
         LoadFinishComment.AddTo(this);
			
         // Null or empty values are filtered out, so the label keeps its previous text.
         BasicComment.Where(c => !string.IsNullOrEmpty(c)).Subscribe(comment => basicCommentLabel.text = comment).AddTo(this);
         LoadFinishComment.Where(c => !string.IsNullOrEmpty(c)).Subscribe(comment => loadFinishComment.text = comment).AddTo(this);
      }
   }
}
