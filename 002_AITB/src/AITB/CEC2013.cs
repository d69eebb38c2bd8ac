namespace AITB
{
}
