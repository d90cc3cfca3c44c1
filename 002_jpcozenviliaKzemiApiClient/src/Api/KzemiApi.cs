/*
 * Each API client has one shared instance that is created on first use and reached through a
 * static property. Every caller of KzemiApi.StudyCast therefore shares one StudyCastApi, with its
 * Preference and its semaphore.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Auth;
using jp.co.zenvilia.KzemiApiClient.Api.Bae;
using jp.co.zenvilia.KzemiApiClient.Api.Cdn;
using jp.co.zenvilia.KzemiApiClient.Api.Log;
using jp.co.zenvilia.KzemiApiClient.Api.Aws;
using jp.co.zenvilia.KzemiApiClient.Api.StudyCast;

namespace jp.co.zenvilia.KzemiApiClient.Api
{
    public class KzemiApi
    {
        /// <summary>
        /// The Lazy constructor with a factory is thread-safe by default. The client is built once,
        /// on the first read of the property, even if several threads read it at once.
        /// </summary>
        private static readonly Lazy<AuthApi> authLazy = new(() => new());
        public static AuthApi Auth => authLazy.Value;

        private static readonly Lazy<BaeApi> baeLazy = new(() => new());
        public static BaeApi Bae => baeLazy.Value;

        private static readonly Lazy<CdnApi> cdnLazy = new(() => new());
        public static CdnApi Cdn => cdnLazy.Value;

        private static readonly Lazy<LogApi> logLazy = new(() => new());
        public static LogApi Log => logLazy.Value;

        private static readonly Lazy<AwsApi> awsLazy = new(() => new());
        public static AwsApi Aws => awsLazy.Value;

        /// <summary>
        /// StudyCast API
        /// </summary>
        private static readonly Lazy<StudyCastApi> studyCastLazy = new(() => new());
        /// <summary>
        /// StudyCast API
        /// </summary>
        public static StudyCastApi StudyCast => studyCastLazy.Value;
    }
}
