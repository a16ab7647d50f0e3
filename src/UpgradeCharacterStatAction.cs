/*
 * Timer-only event action that counts frame time until delay is reached and then completes, with
 * DoComplete doing nothing. Its setup string carries only the base fields.
 */
using UnityEngine;

public class UpgradeCharacterStatAction : EventAction
{
    [SerializeField]
    private byte executeActID;

    [SerializeField]
    private string targetTagCharacter;

    [SerializeField]
    private float increaseRate;

    [SerializeField]
    private UpgradeChallengeStat[] upgradeStates;

    private ChallengeIslandStateTrigger challengeTrigger;

    public override void Setup()
    {
        base.Setup();

        currentAccumTime = 0;
    }

    protected override void UpdateAction()
    {
        currentAccumTime += Time.deltaTime;
    }

    protected override bool IsCompletable()
    {
        if(currentAccumTime >= delay) { return true; }

        return false;
    }

    protected override void DoComplete()
    {

    }

    public override void OnSkipEventScript()
    {
        // Skipping marks the action complete before destroying it.
        this.excutionMode = ExcutionMode.Completion;
        UtilFunc.Destroy(this);
    }

//////////////////////////////////	< Data Setting >	//////////////////////////////////

    public override string ExtractionSetupDataToStr()
    {
        string resultData = base.ExtractionSetupDataToStr();

        return resultData;
    }

    public override int SelfSetupData(params string[] datas)
    {
        // The index returned by the base parse is discarded because no further fields are read.
        base.SelfSetupData(datas);

        return 0;
    }
}
