/*
 * Static demo and preview flags shared app-wide; both start false.
 */
using UnityEngine;

public class DemoManager  {
	
    public static bool IsInDemo { get; set; }
    public static bool IsInPreview { get; set; }

}
