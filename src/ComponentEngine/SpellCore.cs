using UnityEngine;

using DataTable;
using Unity.Collections.LowLevel.Unsafe;

namespace ComponentEngine
{
}
