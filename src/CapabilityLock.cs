/*
 * Keeps named sources holding a lock, each at most once; it is locked while any source holds it,
 * and OnLockChange fires only on the flip between none and some.
 */
using System.Collections.Generic;

public class CapabilityLock
{
    private readonly List<string> lockers = new();
    public bool IsLocked => lockers.Count > 0;
    public event System.Action<bool> OnLockChange;

    public void Lock(string source)
    {
        if (lockers.Contains(source)) return;
        bool previous = IsLocked;
        lockers.Add(source);
        if (!previous && IsLocked) OnLockChange?.Invoke(true);
    }

    public void Unlock(string source)
    {
        if (!lockers.Contains(source)) return;
        bool previous = IsLocked;
        lockers.Remove(source);
        if (previous && !IsLocked) OnLockChange?.Invoke(false);
    }
}
