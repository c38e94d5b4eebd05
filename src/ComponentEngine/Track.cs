namespace ComponentEngine
{
}
