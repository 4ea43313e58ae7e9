/// <summary>
/// Delegate type for handlers that take one YandexAppMetricaConfig argument and return nothing.
/// </summary>
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);
