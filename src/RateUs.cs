using UnityEngine;
#if UNITY_IOS
using UnityEngine.iOS;
#endif

using UnionAssets.FLE;

public enum RateStepResult
{
    YES, NO
}

public delegate void UserAction(RateStepResult rez);
