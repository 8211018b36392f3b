using System;

// Achievement numbers by name; MovieDate = 5 ("käyty elokuvissa", PeliController.CameraPrestigeAndAchievements.cs).
[Serializable]
public enum AchIndeksit {
    /// <summary>
    /// LopetaElokuva sends this after every finished movie. Achievements has no member with value
    /// 5.
    /// </summary>
    MovieDate = 5
}
