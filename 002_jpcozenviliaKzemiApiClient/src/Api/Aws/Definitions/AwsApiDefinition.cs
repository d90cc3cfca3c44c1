/*
 * Holds the string constants that name each endpoint of the AWS-hosted API. Most entries pair a
 * four-digit ID with a path, but the hash-and-encrypt and clear-exam-result paths have no ID
 * constant. Every path begins with a slash and carries no host. The leading digit of an ID matches
 * its group: 0 for utility calls, 1 for /exam/api, 2 for /juken/api. All members are const, so
 * their values are compiled into calling assemblies, and changing one means rebuilding those
 * callers.
 */
namespace jp.co.zenvilia.KzemiApiClient.Api.Aws.Definitions
{

    /// <summary>
    /// 受験生応援ＡＰＩ（AWS版）共通で利用する定義情報
    /// </summary>
    public class AwsApiDefinition
    {
        /// <summary>
        /// API_ID：0001
        /// API_NAME：時刻取得
        /// API_PATH：/api/getTime
        /// </summary>
        public const string API_ID_GET_TIME = "0001";
        public const string API_PATH_GET_TIME = "/api/getTime";

        /// <summary>
        /// API_ID：0002
        /// API_NAME：ハッシュ＆暗号化
        /// API_PATH：/api/debug/hashAndEncrypt
        /// </summary>
        public const string API_PATH_HASH_AND_ENCRYPT = "/api/debug/hashAndEncrypt";

        /// <summary>
        /// API_ID：1001
        /// API_NAME：模試情報取得
        /// API_PATH：/exam/api/getExams
        /// </summary>
        public const string API_ID_MOSHI_MASTER_GET = "1001";
        /// <summary>
        /// The /exam/api and /juken/api groups both expose getExams, getExamInfo and setExamResult.
        /// Choosing the wrong prefix reaches a different endpoint that has the same last segment.
        /// </summary>
        public const string API_PATH_MOSHI_MASTER_GET = "/exam/api/getExams";
        /// <summary>
        /// API_ID：1002
        /// API_NAME：志望大学検索
        /// API_PATH：/exam/api/searchUniv
        /// </summary>
        public const string API_ID_UNIV_INFO_MASTER_GET = "1002";
        /// <summary>
        /// The matching request type is ExamSearchUnivApiRequest, which carries univVer, univName
        /// and a mode string of 0, 1 or 2.
        /// </summary>
        public const string API_PATH_UNIV_INFO_MASTER_GET = "/exam/api/searchUniv";
        /// <summary>
        /// API_ID：1003
        /// API_NAME：模試単体情報取得
        /// API_PATH：/exam/api/getExamInfo
        /// </summary>
        public const string API_ID_MOSHI_INFO_GET = "1003";
        /// <summary>
        /// The matching request type is GetExamInfoApiRequest, which carries memberId, subjectCd
        /// and examCd.
        /// </summary>
        public const string API_PATH_MOSHI_INFO_GET = "/exam/api/getExamInfo";
        /// <summary>
        /// API_ID：1004
        /// API_NAME：模試実施結果登録
        /// API_PATH：/exam/api/setExamResult
        /// </summary>
        public const string API_ID_MOSHI_RESULT_REGISTER = "1004";
        /// <summary>
        /// The matching request type is SetExamResultApiRequest. It posts workingTime and a list of
        /// ExamQuestion entries, each with result 1 for correct or 0 for wrong.
        /// </summary>
        public const string API_PATH_MOSHI_RESULT_REGISTER = "/exam/api/setExamResult";
        /// <summary>
        /// API_ID：1005
        /// API_NAME：模試アドバイス情報取得
        /// API_PATH：/exam/api/getExamAdvice
        /// </summary>
        public const string API_ID_MOSHI_ADVICE_GET = "1005";
        public const string API_PATH_MOSHI_ADVICE_GET = "/exam/api/getExamAdvice";
        /// <summary>
        /// API_ID：1006
        /// API_NAME：教材内容取組済み登録
        /// API_PATH：/exam/api/setContentsDone
        /// </summary>
        public const string API_ID_STUDY_CONTENT_DONE_REGISTER = "1006";
        /// <summary>
        /// The clearExamResult constant that follows has no ID counterpart. Code that looks
        /// endpoints up by ID cannot reach it.
        /// </summary>
        public const string API_PATH_STUDY_CONTENT_DONE_REGISTER = "/exam/api/setContentsDone";
        /// <summary>
        /// API_NAME：模試実施結果情報クリア
        /// API_PATH：/exam/api/clearExamResult
        /// </summary>
        public const string API_PATH_CLEAR_EXAM_RESULT = "/exam/api/clearExamResult";

        /// <summary>
        /// API_ID：2001
        /// API_NAME：ユーザー情報取得・登録
        /// API_PATH：/juken/api/setUserInfo
        /// </summary>
        public const string API_ID_JUKEN_SET_USER_INFO = "2001";
        /// <summary>
        /// The doc comments for 2001 and 2002 share one API name. Only the path, setUserInfo versus
        /// getUserInfo, tells the write from the read.
        /// </summary>
        public const string API_PATH_JUKEN_SET_USER_INFO = "/juken/api/setUserInfo";

        /// <summary>
        /// API_ID：2002
        /// API_NAME：ユーザー情報取得・登録
        /// API_PATH：/juken/api/getUserInfo
        /// </summary>
        public const string API_ID_JUKEN_GET_USER_INFO = "2002";
        public const string API_PATH_JUKEN_GET_USER_INFO = "/juken/api/getUserInfo";

        /// <summary>
        /// API_ID：2003
        /// API_NAME：ホーム画面情報取得
        /// API_PATH：/juken/api/getHomeInfo
        /// </summary>
        public const string API_ID_JUKEN_GET_HOME_INFO = "2003";
        /// <summary>
        /// The matching request type is GetHomeInfoApiRequest. Its optional breakSubunit carries
        /// subject, course, unit and subunit codes for the interrupted subunit.
        /// </summary>
        public const string API_PATH_JUKEN_GET_HOME_INFO = "/juken/api/getHomeInfo";

        /// <summary>
        /// API_ID：2004
        /// API_NAME：科目・コース情報取得
        /// API_PATH：/juken/api/getCourses
        /// </summary>
        public const string API_ID_JUKEN_GET_COURSES = "2004";
        public const string API_PATH_JUKEN_GET_COURSES = "/juken/api/getCourses";

        /// <summary>
        /// API_ID：2005
        /// API_NAME：単元情報取得
        /// API_PATH：/juken/api/getUnits
        /// </summary>
        public const string API_ID_JUKEN_GET_UNITS = "2005";
        /// <summary>
        /// The matching request type is GetUnitsApiRequest, which narrows by subjectCd and
        /// courseCd. The response is GetUnitsApiResponse, which includes goal values and a units
        /// list.
        /// </summary>
        public const string API_PATH_JUKEN_GET_UNITS = "/juken/api/getUnits";

        /// <summary>
        /// API_ID：2006
        /// API_NAME：小単元方式取得情報取得
        /// API_PATH：/juken/api/getSubunitInfo
        /// </summary>
        public const string API_ID_JUKEN_GET_SUBUNIT_INFO = "2006";
        /// <summary>
        /// The matching request type is GetSubunitInfoApiRequest. It adds unitCd and subunitCd to
        /// the unit-level codes.
        /// </summary>
        public const string API_PATH_JUKEN_GET_SUBUNIT_INFO = "/juken/api/getSubunitInfo";

        /// <summary>
        /// API_ID：2007
        /// API_NAME：小単元実施結果登録
        /// API_PATH：/juken/api/setSubunitResult
        /// </summary>
        public const string API_ID_JUKEN_SET_SUBUNIT_RESULT = "2007";
        /// <summary>
        /// The response type is SetSubunitResultResponse. Besides the completion flag and date, it
        /// returns nextUnit for display.
        /// </summary>
        public const string API_PATH_JUKEN_SET_SUBUNIT_RESULT = "/juken/api/setSubunitResult";

        /// <summary>
        /// API_ID：2008
        /// API_NAME：模試情報取得
        /// API_PATH：/juken/api/getExams
        /// </summary>
        public const string API_ID_JUKEN_GET_EXAMS = "2008";
        /// <summary>
        /// This is the /juken counterpart of 1001. IDs 2008 to 2010 mirror 1001, 1003 and 1004
        /// under the other prefix.
        /// </summary>
        public const string API_PATH_JUKEN_GET_EXAMS = "/juken/api/getExams";

        /// <summary>
        /// API_ID：2009
        /// API_NAME：模試単体情報取得
        /// API_PATH：/juken/api/getExamInfo
        /// </summary>
        public const string API_ID_JUKEN_GET_EXAM_INFO = "2009";
        public const string API_PATH_JUKEN_GET_EXAM_INFO = "/juken/api/getExamInfo";

        /// <summary>
        /// API_ID：2010
        /// API_NAME：模試実施結果登録
        /// API_PATH：/juken/api/setExamResult
        /// </summary>
        public const string API_ID_JUKEN_SET_EXAM_RESULT = "2010";
        public const string API_PATH_JUKEN_SET_EXAM_RESULT = "/juken/api/setExamResult";

        /// <summary>
        /// API_ID：2011
        /// API_NAME：予習シリ検索キー登録
        /// API_PATH：/juken/api/setStudyCastKey
        /// </summary>
        public const string API_ID_JUKEN_SET_STUDYCAST_KEY = "2011";
        public const string API_PATH_JUKEN_SET_STUDYCAST_KEY = "/juken/api/setStudyCastKey";

        /// <summary>
        /// API_ID：2012
        /// API_NAME：予習シリ検索キー削除
        /// API_PATH：/juken/api/deleteStudyCastKey
        /// </summary>
        public const string API_ID_JUKEN_DELETE_STUDYCAST_KEY = "2012";
        /// <summary>
        /// Deletion sends only memberId, whereas registration under 2011 also sends a userKey.
        /// </summary>
        public const string API_PATH_JUKEN_DELETE_STUDYCAST_KEY = "/juken/api/deleteStudyCastKey";

        /// <summary>
        /// API_ID：2013
        /// API_NAME：学習継続日数と学習回数取得取得
        /// API_PATH：/juken/api/getHistoryData
        /// </summary>
        public const string API_ID_JUKEN_GET_HISTORY_DATA = "2013";
        /// <summary>
        /// The response types are GetHistoryDataApiResponseRecentData and
        /// GetHistoryDataApiResponseTotalData, which share the done, clear and working-time counts,
        /// together with a separate continuous day count.
        /// </summary>
        public const string API_PATH_JUKEN_GET_HISTORY_DATA = "/juken/api/getHistoryData";
    }

}
