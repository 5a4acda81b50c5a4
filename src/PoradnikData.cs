using System;

/// <summary>
/// Serializable so completion state can be stored with the player data.
/// </summary>
[Serializable]
public class PoradnikData
{
    public PoradnikType mType;
    public bool isCompleted;

    public PoradnikData (PoradnikType type) {
        mType = type;
    }

    /// <summary>
    /// Saved by integer value with the player data, so new members go at the end.
    /// </summary>
    public enum PoradnikType {
        LookAndMove,
        RoomSlots,
        RoomBJ,
        RoomPoker,
        RoomBingo,
        Bar,
        Wheel,
        Safe,
        Chest
    }

}
