/// <summary>
/// Layout metadata whose controller gets its weight from LevelRandomManager for this difficulty in
/// the current level.
/// </summary>
public class LevelBasedLayoutSelector : ItemLayoutMetadata
{
    public Difficulty difficulty;

    public override ItemLayoutController GetController()
    {
        return new Controller(difficulty);
    }

    public class Controller : ItemLayoutController
    {
        Difficulty difficulty;

        public Controller(Difficulty d)
        {
            // The difficulty is copied when the controller is made, so later edits to the metadata
            // do not reach it.
            this.difficulty = d;
        }

        public override int GetWeight()
        {
            return MonoBehaviorSingleton<LevelRandomManager>.Instance.GetWeightForDiffInCurrentLevel((int)difficulty);
        }
    }
}
