/*
 * Declares an empty class with no fields or methods.
 */
using UnityEngine;
using DRADELOR.FSM;

namespace DRADELOR.GachaEffects.Unit
{
    public class CloseRangeUnit
    {
    
    }
}
