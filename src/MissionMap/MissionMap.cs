/*
 * Shared mission-map types: scroll direction, stage access status, odd or even area spawn rule,
 * and a release-animation start and finish callback.
 */
using UnityEngine;

namespace DRADELOR.MissionMap{
	public enum SCROLL_DIRECTION{
		LEFT,
		RIGHT
	}

	public enum STAGE_STATUS{
		NO_ACCESS,	//到達不能
		LATEST,		//最新地点
		LOCKED,		//進入不可
		RELEASE		//進入可能
	}

    public enum SpawnType{ 
        OddAreaNo, // エリア番号が奇数の場所にオブジェクト生成
        EvenAreaNo, // エリア番号が偶数の場所にオブジェクト生成
    }

	public interface ReleaseEffectHandler {
		void AnimationStarted ();
		void AnimationFinished ();
	}
}
