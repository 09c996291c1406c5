namespace Velnera.Utils
{
    /// <summary>
    /// Outcome of a data-layer call. The data layers and their callers spell one outcome in
    /// several ways; names that mean the same outcome share one value, so a caller testing any
    /// spelling matches what the layer returned.
    /// </summary>
    public enum DataLayerResult
    {
        /// <summary>The call succeeded.</summary>
        Success = 0,
        Successed = Success,
        Succeed = Success,
        Successful = Success,
        System_Success = Success,
        OK = Success,
        SUCCESS = Success,
        success = Success,

        /// <summary>The ticket was refused (also after one renewal).</summary>
        IgnoreKey = 1,
        TokenInvalid = IgnoreKey,
        System_TicketError = IgnoreKey,

        /// <summary>The network or the server could not be reached, or gave no answer.</summary>
        NetworkError = 2,
        NetworkBeUnavailable = NetworkError,
        ConnectionFailure = NetworkError,
        ErrorConnection = NetworkError,
        NetError = NetworkError,
        ConnectError = NetworkError,

        /// <summary>The service failed.</summary>
        ServiceFailure = 3,
        ErrorService = ServiceFailure,
        WebService_Error = ServiceFailure,

        /// <summary>The server reported an error (SOAP fault, or -1).</summary>
        ConstraintViolation = 4,
        InnerError = 5,
        ExceptionError = InnerError,

        /// <summary>Any other exception.</summary>
        NotExist = 6,

        /// <summary>The operation was refused or did nothing.</summary>
        Failed = 7,
        Failure = Failed,
        System_Defeat = Failed,
        Error = Failed,

        NotExistsRight = 8,
        NullArgument = 9,
        DataNotFound = 10,
        NoChange = 11,
        ChangeConflict = 12,
        NCF = 13,
        NonExistentLink = 14,
        None = 15,

        /// <summary>Sign-in: wrong tenant, user or password.</summary>
        LoginFail = 20,
        AuthenticationFailure = LoginFail,
        ErrorAuthentication = LoginFail,
        ERROR_LOGIN_AUTHORITY = LoginFail,
        UserNotExistOrPasswordIncorrect = LoginFail,

        /// <summary>Sign-in: the account is locked.</summary>
        UserLocked = 21,
        ErrorUserLocked = UserLocked,
        ACCOUNT_IS_LOCKED = UserLocked,
        AccountDisabled = UserLocked,

        /// <summary>Sign-in: as many users as the licence allows are signed in.</summary>
        LoginLimited = 22,
        MaxLgoinNumberFailure = LoginLimited,
        ErrorMaxLoginNumber = LoginLimited,
        ERROR_PASSWORD_NUMBER_COMPLE = LoginLimited,
        OutOfLicense = LoginLimited,

        /// <summary>Sign-in: the licence (or the free period) has expired.</summary>
        ExpiryDateFailure = 23,
        ErrorExpiryDate = ExpiryDateFailure,
        ERROR_CORPORATION_EXPIRY_DATE = ExpiryDateFailure,
        OutOfValidPeriod = ExpiryDateFailure,
        FreeTimeOver = ExpiryDateFailure,

        /// <summary>Sign-in: the account may not use this software.</summary>
        OnlyUseSoft = 24,
        ErrorOnlyUseSoft = OnlyUseSoft,
        ONLY_USE_SOFT = OnlyUseSoft,
        MemberAuthorityNotenough = OnlyUseSoft,

        /// <summary>Sign-in: the dongle's id is not the licensed one.</summary>
        IncorrectDog = 25,
        ErrorIncorrectDog = IncorrectDog,
        LoadCryptKITError = IncorrectDog,

        /// <summary>Sign-in: the software is not licensed.</summary>
        NoAuthorization = 26,
        ErrorNoAuthorization = NoAuthorization,
        DogDataError = NoAuthorization,

        /// <summary>Sign-in: no dongle found.</summary>
        NoDog = 27,
        ErrorNoDog = NoDog,
        DogHasNotBeenExisted = NoDog,

        /// <summary>Sign-in: the server refused the request's parameters.</summary>
        LicenceError = 28,
        /// <summary>Sign-in: this version must be upgraded.</summary>
        ForceUpgrade = 29,
        /// <summary>Sign-in: the tenant's data is frozen.</summary>
        DataFreeze = 30,
        /// <summary>Sign-in: the tenant's data has been removed.</summary>
        DataEliminated = 31,
        /// <summary>Sign-in: the user was signed out.</summary>
        LoginOut = 32,
    }
}
