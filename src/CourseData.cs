/// <summary>
/// Holds one course's name, gate count, best results and unlock conditions, and round-trips them
/// through a comma-separated string.
/// </summary>
public class CourseData
{
    public string courseName = string.Empty;

    public int gateCount;

    public int bestGateCount;

    public int bestScore;

    public bool locked = true;

    public string unlockedByLevel = string.Empty;

    public string unlockedByCourse = string.Empty;

    public int unlockedScore;

    public int unlockedGates;

    public CourseData(string data)
    {
        // Expects exactly the nine fields that Serialized writes, in the same order. Fields must
        // not contain commas, fewer than nine fields throws, and non-numeric counts make int.Parse
        // throw.
        string[] s = data.Split(',');

        this.courseName = s[0];
        this.gateCount = int.Parse(s[1]);
        this.bestScore = int.Parse(s[2]);
        this.bestGateCount = int.Parse(s[3]);
        // bool.Parse accepts the True or False text that Serialized writes.
        this.locked = bool.Parse(s[4]);
        this.unlockedByLevel = s[5];
        this.unlockedByCourse = s[6];
        this.unlockedScore = int.Parse(s[7]);
        this.unlockedGates = int.Parse(s[8]);
    }
    
    /// <summary>
    /// Best score and best gate count stay 0 for a course built here.
    /// </summary>
    public CourseData(int gateCount, string courseName, bool locked, string unlockedByLevel, string unlockedByCourse, int unlockedScore, int unlockedGates)
    {
        this.courseName = courseName;
        this.gateCount = gateCount;
        this.locked = locked;
        this.unlockedByLevel = unlockedByLevel;
        this.unlockedByCourse = unlockedByCourse;
        this.unlockedScore = unlockedScore;
        this.unlockedGates = unlockedGates;
    }

    public string Serialized()
    {
        // For example, a course named 2 with 10 gates, no bests and no unlock strings writes
        // "2,10,0,0,True,,,0,0".
        return this.courseName + "," + this.gateCount + "," + this.bestScore + "," + this.bestGateCount + "," + this.locked + "," + this.unlockedByLevel + "," + this.unlockedByCourse + "," + this.unlockedScore + "," + this.unlockedGates;
    }
}
