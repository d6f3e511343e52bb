using Pelratia.Shared.Model;

namespace Pelratia.Client.Shared.Contexts;

/// <summary>
/// How far the user got through the tutorial missions in this session. Mission i is done once
/// TutorialProgress is above i; each step's number is the progress it brings.
/// </summary>
public class TutorialTracker
{
    public enum TutorialStep
    {
        CollectionCreated = 1,
        ViewedPublicProfile = 2,
        AddedFriend = 3,
        PerformedSearch = 4,
        UpdatedAvatar = 5,
    }

    private static readonly TutorialTracker instance = new();

    public static TutorialTracker GetInstance() => instance;

    public int TutorialProgress { get; private set; }

    /// <summary>
    /// The tutorial runs while the user keeps the default avatar, whose address holds the user's
    /// name, and on to the closing mission once the last step is done in this session.
    /// </summary>
    public static bool IsTutorialActive(User? user) =>
        user is not null && (user.Image.Contains(user.Name) || instance.TutorialProgress >= (int)TutorialStep.UpdatedAvatar);

    /// <summary>
    /// Counts the step only when it is the mission the user is on.
    /// </summary>
    public static void TrackProgress(TutorialStep step)
    {
        if (instance.TutorialProgress == (int)step - 1)
            instance.TutorialProgress = (int)step;
    }

    /// <summary>
    /// Marks the step and every step before it as done.
    /// </summary>
    public void MarkTill(TutorialStep step)
    {
        TutorialProgress = Math.Max(TutorialProgress, (int)step);
    }
}
