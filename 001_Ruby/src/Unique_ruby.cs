namespace Ruby
{
}
