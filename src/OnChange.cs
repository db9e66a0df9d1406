/// <summary>
/// Handler of a run counter change (StageEnviroment.On...Change); value is the counter's new value.
/// </summary>
public delegate void OnChange(int value);
