/// <summary>
/// Six void delegates; two receive a Dragable, the other four take nothing.
/// </summary>
public delegate void ChairItemMoved(Dragable item);

public delegate void DoorsMoved();

public delegate void GlassEvent();

public delegate void ItemMoved(Dragable item);

public delegate void ThisMoved();

public delegate void UnlockDelegate();
