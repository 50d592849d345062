/*
 * Shapes implementing it test point membership and name their kind.
 */
using System;

namespace Algorithms
{
    public interface Container
    {
        Boolean containsPoint(Point p);
        String type();
    }
}
