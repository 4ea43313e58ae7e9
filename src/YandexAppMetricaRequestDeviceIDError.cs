/*
 * Failure kinds for a device ID request; UNKNOWN is zero and therefore the default.
 */
using UnityEngine;

public enum YandexAppMetricaRequestDeviceIDError
{
    UNKNOWN,
    NETWORK,
    INVALID_RESPONSE,
}
