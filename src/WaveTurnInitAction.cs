/*
 * Resets the stage's turn state as a script step. It has no timer and no fields, so IsCompletable
 * is true on the first check and DoComplete then calls GameStage.ResetTurn.
 */
using UnityEngine;

public class WaveTurnInitAction : EventAction
{
    
    
    //---------------------------------- EventAction function override area begin ------------------------------
    

    protected override void UpdateAction()
    {
        
    }

    protected override bool IsCompletable()
    {
        return true;
    }

    protected override void DoComplete()
    {

        GameStage.instance.ResetTurn();
    }

    public override void OnSkipEventScript()
    {
        excutionMode = ExcutionMode.Completion;
        UtilFunc.Destroy(this);
    }
    //---------------------------------- EventAction function override area end ------------------------------

    //---------------------------------- Event script parsing area begin ------------------------------
    public override string ExtractionSetupDataToStr()
    {
        // There are no fields of its own, so only the base data is written.
        string buffer = base.ExtractionSetupDataToStr();
        return buffer;
    }

    public override int SelfSetupData(params string[] datas)
    {
        // The base index is not used further because nothing more is read.
        int index = base.SelfSetupData(datas);
        return 0;
    }
    //---------------------------------- Event script parsing area end ------------------------------
}
