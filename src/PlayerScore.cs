/// <summary>
/// Holds one leaderboard entry: a nickname and its score.
/// </summary>
public class PlayerScore  {
    public string NickName { get; set; }
    public int Score { get; set; }
}
