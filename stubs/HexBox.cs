// Stand-in for the HexBox control library (namespace Be.Windows.Forms), which no registry here
// serves. TeamPlayer.cs imports the namespace and uses none of its types, so the namespace alone
// stands here.
namespace Be.Windows.Forms
{
}
