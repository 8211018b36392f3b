using System;

// Achievement numbers by name; MovieDate = 5 ("käyty elokuvissa", Scripts/PeliController.2.cs).
[Serializable]
public enum AchIndeksit {
    MovieDate = 5
}
