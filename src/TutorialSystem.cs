/// <summary>
/// Holds the tutorial rules, which apply to chapter 1 only. Stages 1–4 are tutorial stages and
/// stages 1–5 are tutorial-locked. The tutorial is finished when the saved step equals 4. Stage 1
/// is always open, and stage N opens once the tutorial step exceeds N−2; for example, stage 3 needs
/// step 2 or more. For any other chapter, the three methods that take a chapter return false.
/// </summary>
public class TutorialSystem
{
    public static bool IsTutorialStage(int _chapter, int _stage)
    {
        if (_chapter != 1)
            return false;

        if (_stage < 1 || _stage > 4) return false;

        return true;
    }

    public static bool IsTutorialLockStage(int _chapter, int _stage)
    {
        if (_chapter != 1)
            return false;

        if (_stage < 1 || _stage > 5) return false;
        
        return true;
    }


    public static bool IsTutorialFinished()
    {
        return 4 == LocalPlayer.ins.localDisk.GetTutorialStep();
    }

    public static bool IsOpenStage_ForTutorial(int _chapter, int _stage, int _tutoStep)
    {
        if (_chapter == 1 && _stage == 1)
        {
            return true;
        }

        if (_chapter == 1 && _stage == 2)
        {
            if (_tutoStep > 0)
                return true;
        }

        if (_chapter == 1 && _stage == 3)
        {
            if (_tutoStep > 1)
                return true;
        }

        if (_chapter == 1 && _stage == 4)
        {
            if (_tutoStep > 2)
                return true;
        }

        if (_chapter == 1 && _stage == 5)
        {
            if (_tutoStep > 3)
                return true;
        }
        
        return false;
    }
}
