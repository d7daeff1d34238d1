/*
 * A GameObjDetector that adds only a public WindowDef field, windDef, set in the inspector.
 */
using UnityEngine;

public class WindowDetector : GameObjDetector {
    public WindowDef windDef;
}
