/*
 * Internal unit-gacha animation kind: none, or the common chained sequence.
 */
namespace DRADELOR.GachaEffects.Unit {
    // ドーン、ピカーン、ビーム、フワッ
    internal enum AnimatonType {
        None = 0,
        Common = 1, // ドーン<->ピカーン、ドーン<->ピカーン<->ビーム、ドーン<-フワッ
    }
}
