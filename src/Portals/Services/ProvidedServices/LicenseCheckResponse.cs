namespace Portals.Services.ProvidedServices
{
    public enum LicenseCheckResponse
    {
        NONE,
        LICENSE_VALID,
        LICENSE_INVALID,
        INVALID_OPERATION,
        HTTP_REQUEST_EXCEPTION,
        TASK_CANCELLED,
        UNKNOWN_ERROR,
        NULL_RESPONSE,
        TIMEOUT
    }
}
