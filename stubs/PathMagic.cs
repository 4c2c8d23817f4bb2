// Stand-in for Path Magic (Jacovone): the scripts only hold a reference to a path, so it is empty.
using UnityEngine;

namespace Jacovone
{
    public class PathMagic : MonoBehaviour { }
}
