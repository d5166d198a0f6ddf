// Files that import both BelmeZa and UnityEngine mean BelmeZa.Debug, which carries
// UnityEngine.Debug's members.
global using Debug = BelmeZa.Debug;
