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
    /// Lookups match on value, so the order of entries here does not matter.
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
