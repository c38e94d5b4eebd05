using DataTable;
using UnityEngine;

namespace ComponentEngine
{
}
