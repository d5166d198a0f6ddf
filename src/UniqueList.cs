/*
 * Set-backed collection whose list view is rebuilt lazily: Add and Remove mark it dirty, and
 * GetList refills and returns the same reused list in HashSet enumeration order, not insertion
 * order; duplicates are ignored.
 */
using System.Collections.Generic;

public class UniqueList<T>
{
    private bool dirty;
    private HashSet<T> hashSet = new HashSet<T>();
    private List<T> list = new List<T>();

    public UniqueList()
    {}

    public void Add(T value)
    {
        hashSet.Add(value);
        dirty = true;
    }

    public void Remove(T value)
    {
        hashSet.Remove(value);
        dirty = true;
    }

    public List<T> GetList()
    {
        if (dirty)
        {
            list.Clear();
            foreach (T t in hashSet)
                list.Add(t);

            dirty = false;
        }
        return list;
    }
}
