using DataTable;
using Unity.Collections.LowLevel.Unsafe;
using UnityEngine;

namespace ComponentEngine
{
}
