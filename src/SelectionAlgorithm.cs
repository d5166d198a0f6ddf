using UnityEngine;

/// <summary>
/// One way for a Selector to pick the selectable the viewer looks at.
/// </summary>
public interface SelectionAlgorithm
{
    Optional<Selectable> SelectBest(Selector selector);

    bool Useable(Selector selector);

    void UpdateAlgorithm(Selector selector);
}

/// <summary>
/// Picks the selectable whose collider (or a child's) the gaze ray from the selector hits first.
/// </summary>
public class ColliderSelection : SelectionAlgorithm
{
    /// <summary>
    /// Nothing is kept: the ray is cast from the selector passed to SelectBest.
    /// </summary>
    public ColliderSelection(Selector selector)
    {
    }

    public Optional<Selectable> SelectBest(Selector selector)
    {
        if (!this.Useable(selector))
        {
            return Optional.Empty<Selectable>();
        }

        RaycastHit hit;
        if (!Physics.Raycast(new Ray(selector.transform.position, selector.transform.forward), out hit))
        {
            return Optional.Empty<Selectable>();
        }

        Selectable selectable = hit.collider.GetComponentInParent<Selectable>();
        if (selectable == null || !selectable.IsSelectable)
        {
            return Optional.Empty<Selectable>();
        }

        return new Optional<Selectable>(selectable);
    }

    public bool Useable(Selector selector)
    {
        return selector.ColliderSettings.UseThisAlgorithm;
    }

    public void UpdateAlgorithm(Selector selector)
    {
    }
}

/// <summary>
/// Picks the selectable nearest to the gaze direction, within the cone's angle and distance.
/// </summary>
public class ConeSelection : SelectionAlgorithm
{
    public Optional<Selectable> SelectBest(Selector selector)
    {
        Optional<Selectable> best = Optional.Empty<Selectable>();
        if (!this.Useable(selector))
        {
            return best;
        }

        Vector3 forward = selector.transform.forward;
        float bestDot = selector.MinSelectionDot;
        foreach (Selectable current in selector.Selectables)
        {
            Vector3 toCurrent = current.Position - selector.transform.position;
            if (!current.IsSelectable || toCurrent.magnitude > selector.ConeSettings.MaxDistance)
            {
                continue;
            }

            // Strict, as in KDSelection: a dot exactly at the threshold is rejected.
            float dot = Vector3.Dot(forward, toCurrent.normalized);
            if (dot > bestDot)
            {
                bestDot = dot;
                best = new Optional<Selectable>(current);
            }
        }

        return best;
    }

    public bool Useable(Selector selector)
    {
        return selector.ConeSettings.UseThisAlgorithm;
    }

    public void UpdateAlgorithm(Selector selector)
    {
    }
}
