/*
 * Inherits every base DLC check unchanged and adds nothing of its own.
 */
using UnityEngine;
using Steamworks;

public class DLCCheckerSwitch : DLCCheckerBase
{

}
