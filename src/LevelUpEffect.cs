/*
 * Shows a level-up banner: the text fields are found once on awake, and play writes the new level
 * and a localized congratulation line. The reward amount and its gold icon appear only when the
 * score is positive.
 */
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpEffect : BaseEffect
{
    private Text levelText;
    private Text rewardText;
    private Text congratulationsText;
    private GameObject rewardGold;

    protected override void onAwake()
    {
        levelText = UITools.findChild<Text>(_transform, "LevelUp/Level");
        rewardGold = _transform.FindChild("LevelUp/Gold").gameObject;
        rewardText = UITools.findChild<Text>(_transform, "LevelUp/Num");
        congratulationsText = UITools.findChild<Text>(_transform, "LevelUp/Label");
    }

    public override void play(Vector3 pos, uint level, int score)
    {
        base.play(pos, level, score);
        // With a score of zero or less, both the gold icon and the reward number are hidden.
        rewardGold.SetActive(score > 0);
        levelText.text = string.Format("{0}", level);
        rewardText.gameObject.SetActive(score > 0);
        rewardText.text = string.Format("{0}", score);
        congratulationsText.text = LanguageManager.getValueEx(2143);

    }
}
