using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh process would: the engine and the stand-ins reset, and the scripts'
// statics that outlive a scene cleared.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
        LevelSelections.pick_Target = LevelSelections.totel_Target = 0;
        MobileInput.count = 0;
    }
}
