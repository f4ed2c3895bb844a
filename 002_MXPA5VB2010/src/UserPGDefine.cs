namespace MXP_A5_VB2010
{
}
