// Stand-ins for the outside services that the game calls: the rewarded-ad service (AdManager) and
// the online leaderboard (MultiplayerController). Neither reaches a network.
using System;

/// <summary>Shows no ad: it answers at once through rp, 1 (watched) unless a test sets result to 0.</summary>
public class AdManager
{
    public static AdManager instance = new AdManager();
    public static event Action<int> rp;
    public int result = 1;

    public void ShowRewardAd() { rp?.Invoke(result); }
}

/// <summary>Keeps the best score posted and says so on the console.</summary>
public class MultiplayerController
{
    public static MultiplayerController Instance = new MultiplayerController();
    public int bestScore;

    public void PostScoreToLeaderBoard(int score)
    {
        bestScore = Math.Max(bestScore, score);
        Console.WriteLine("Leaderboard: posted " + score + ", best " + bestScore);
    }
}
