// Stand-in for Daikon Forge GUI: dfPanel, a plain container control.
using UnityEngine;

public class dfPanel : dfControl
{
}
