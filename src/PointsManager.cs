/*
 * Awards points when something is hit or destroyed and shows the gain as "+N" on a text whose
 * Animator is triggered. The points come from a level-dependent table. Start picks one of three
 * tables by UserPrefs.currentLevel. updateScore and updateScoreTagBased find the position of a
 * name or tag in their arrays and use the value at that same position in PointsArray. The gain is
 * added to the shared Variables.points. When an award crosses the level target, the shown gain is
 * capped at what was still missing. DisableText clears the text 1.7 seconds later and refreshes
 * the HUD prey count.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointsManager : MonoBehaviour {

    int[] PointsArray;

    /// <summary>
    /// Position i here selects PointsArray[i], so these 20 names use the first 20 table values;
    /// matching is case-sensitive, so "building" and "Building" score differently.
    /// </summary>
    string[] targetNames = new string[] { "human", "fish", "JetSki", "boat", "Breakable", "tree", "bench", "light", "trashCan", "mailBox", "phoneBooth", "hydrant", "fences", "tank", "TrafficCar", "bush", "building", "superVillian","train","Building" };
    /// <summary>
    /// Same index mapping as targetNames, with three extra tags for the last three values;
    /// "Building" appears twice, and because lookups stop at the first match it always scores from
    /// index 16.
    /// </summary>
    string[] targetTags = new string[] { "Enemy", "fish", "JetSki", "boat", "Breakable", "Tree", "Bench", "Lights", "TrashCan", "MailBox", "PhoneBooth", "Hydrant", "Fences", "Tanks", "TrafficCar", "Bush", "Building", "SuperVillian", "Train","Building","TrafficLights","Robot"
    ,"Prey"};

    public Text points_text;

    private int LastPoints;

    public void Awake()
    {
        // Resets the shared total on load so points from an earlier scene do not carry over.
        Variables.points = 0;
    }

    void Start()
    {
        // Levels up to 5 use the lowest table, 6 to 22 the middle one, and all higher levels the
        // top one; for example a "tank" (index 13) is worth 6, 15 or 40.
        if (UserPrefs.currentLevel <= 5)
        {
            PointsArray = new int[] { 8, 10, 8, 8, 7, 2, 2, 2, 2, 2, 2, 2, 1, 6, 10, 1, 10, 10, 15, 10, 2, 15,20
            };
        }
        else if (UserPrefs.currentLevel > 5 && UserPrefs.currentLevel <= 22)
        {
            PointsArray = new int[]{ 10, 12, 10, 12, 12, 5, 4, 5, 6, 5, 7, 5, 3, 15,15, 3, 12, 20, 15, 15, 3, 20,30
            };
        }
        else
        {
            PointsArray = new int[]{ 30, 25, 30, 30, 30, 10, 6, 7, 6, 7, 7, 9, 4, 40, 25, 3, 22, 80, 60, 20, 4, 50,70
            };
        }
    }

    /// <summary>
    /// Linear search by object name; an unknown name awards nothing and leaves the text unchanged.
    /// </summary>
    public void updateScore(string name)
    {
        for(int i = 0; i < targetNames.Length; i++)
        {
            if(targetNames[i].Equals(name))
            {
                LastPoints = Variables.points;
                Variables.points += PointsArray[i];
                points_text.GetComponent<Animator>().SetTrigger("Play");
                if (Variables.points >= Constants.LevelTargetPoints[UserPrefs.currentLevel])
                {
                    // Reached only when the new total meets the target: if the old total was
                    // already there, the full value is shown, otherwise only the part that was
                    // missing; for example target 100, old total 95 and award 10 gives 105 and
                    // shows "+5".
                    if ((Constants.LevelTargetPoints[UserPrefs.currentLevel] - LastPoints) <= 0)
                    {
                        points_text.text = "+" + PointsArray[i];

                    }
                    else
                    {
                        points_text.text = "+" + (Constants.LevelTargetPoints[UserPrefs.currentLevel] - LastPoints);
                    }
                } 
                else
                {
                    points_text.text = "+" + PointsArray[i].ToString();
                }
                // Every award schedules its own clear, so rapid awards queue several DisableText
                // calls.
                Invoke("DisableText", 1.7f);
                break;
            }
        }
        

    }

    void DisableText()
    {
        points_text.text = string.Empty;
        // Clearing the text also tells the HUD to recount prey.
        References.Instance._eventHandlerHUD.setPreyCount();
    }

    public void updateScoreTagBased(string tag)
    {
        for (int i = 0; i < targetTags.Length; i++)
        {
            if (targetTags[i].Equals(tag))
            {
                LastPoints = Variables.points;
                Variables.points += PointsArray[i];
                points_text.GetComponent<Animator>().SetTrigger("Play");

                // Same capping as updateScore in one condition: the capped gain is shown only on
                // the award that crosses the target.
                if (Variables.points >= Constants.LevelTargetPoints[UserPrefs.currentLevel] && LastPoints < Constants.LevelTargetPoints[UserPrefs.currentLevel])
                {
                    points_text.text = "+" + (Constants.LevelTargetPoints[UserPrefs.currentLevel] - LastPoints);
                }
                else
                {
                    points_text.text = "+" + PointsArray[i].ToString();
                }

                
                Invoke("DisableText", 1.7f);
                break;
            }
        }

    }

    /// <summary>
    /// Read-only lookup that leaves the score alone; returns 0 for names not in the list.
    /// </summary>
    public int GetScoreNameBased(string name)
    {
        for (int i = 0; i < targetNames.Length; i++)
        {
            if (targetNames[i].Equals(name))
            {
                return PointsArray[i];
            }
        }
        return 0;
    }

    public int GetScoreTagBased(string tag)
    {
        for (int i = 0; i < targetTags.Length; i++)
        {
            if (targetTags[i].Equals(tag))
            {
                return PointsArray[i];
            }
        }
        return 0;
    }

    /// <summary>
    /// Adds an explicit amount and skips the tables, but keeps the same target capping and text
    /// timing.
    /// </summary>
    public void UpdateScore(int score)
    {
        LastPoints = Variables.points;
        Variables.points += score;
        points_text.GetComponent<Animator>().SetTrigger("Play");

        if (Variables.points >= Constants.LevelTargetPoints[UserPrefs.currentLevel] && LastPoints < Constants.LevelTargetPoints[UserPrefs.currentLevel])
        {
            points_text.text = "+" + (Constants.LevelTargetPoints[UserPrefs.currentLevel] - LastPoints);
        }
        else
        {
            points_text.text = "+" + score;
        }


        Invoke("DisableText", 1.7f);
    }
}
