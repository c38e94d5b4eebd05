using UnityEngine;

namespace ComponentEngine
{
}
