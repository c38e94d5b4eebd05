using UnityEngine;

using DataTable;

namespace ComponentEngine
{
}
