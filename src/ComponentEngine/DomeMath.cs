using UnityEngine;


namespace ComponentEngine
{
}
