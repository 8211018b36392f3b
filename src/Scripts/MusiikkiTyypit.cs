using System;

// Value for MusicManager.AsetaMusiikki(int): nonzero = background music on.
[Serializable]
public enum MusiikkiTyypit {
    Normal = 1
}
