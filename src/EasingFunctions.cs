/*
 * Two easing enums: five basic curves and four generated curves.
 */
using UnityEngine;

public enum EasingFunction
{
    EaseOut = 0,
    EaseOutBack = 1,
    EaseIn = 2,
    EaseInBack = 3,
    EaseInOut = 4
}

public enum EasingFunctionGenerated
{
    EaseElasticOut = 0,
    EaseElasticIn = 1,
    EaseIn2 = 2,
    EaseOut2 = 3
}
