/*
 * Builds canned API data in memory so the client can run without a server. It supplies a course
 * master of subjects and courses, a units response, a home-screen response and a user-info
 * response. GetUnitsDummy looks up the requested subject and course in the master from
 * GetCoursesDummy, then picks one of three unit generators by subject code. Each unit generator
 * fills its units from a subunit generator and passes down a unit code built from the request
 * codes, so codes nest from unit to subunit. Every method is static and builds new objects on each
 * call, so no state is shared between calls. Several completion dates come from the local clock,
 * so some output changes from day to day.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses;

namespace jp.co.zenvilia.KzemiApiClient.Debugs
{
    /// <summary>
    /// Holds only static builders and caches nothing, so every call returns new lists and callers
    /// can change a result without affecting later calls.
    /// </summary>
    public class ApiDummyData
    {

        /// <summary>
        /// Returns the subject master: six subjects, each with one to three courses, and every
        /// MonthlyGoal and FinalGoal is zero. Each course code is its subject code followed by a
        /// digit.
        /// </summary>
        public static List<CoursesMasterSubjectInfo> GetCoursesDummy()
        {
            // A new list is built on every call, so GetUnitsDummy always searches the entries
            // exactly as written here, never a copy a caller has edited.
            return new List<CoursesMasterSubjectInfo>()
            {
                new CoursesMasterSubjectInfo()
                {
                    // GetUnitsDummy matches this value against request.SubjectCd using
                    // string.Equals, which is ordinal and case-sensitive, so "e" would not find
                    // this subject.
                    SubjectCd = "E",
                    SubjectName = "英語",
                    Courses = new List<CoursesMasterCourseInfo>()
                    {
                        new CoursesMasterCourseInfo()
                        {
                            // CourseCd is matched against request.CourseCd and is also spliced
                            // into unit codes. For example, subject "E" with course "E1" gives
                            // unit code "EE101" for the first unit. The zero goals here are never
                            // copied into GetUnitsDummy's response, which sets its own goals in
                            // each branch.
                            CourseCd = "E1",
                            CourseName = "英単語",
                            MonthlyGoal = 0,
                            FinalGoal = 0
                        },
                        new CoursesMasterCourseInfo()
                        {
                            CourseCd = "E2",
                            CourseName = "英会話",
                            MonthlyGoal = 0,
                            FinalGoal = 0
                        }
                    }
                },
                new CoursesMasterSubjectInfo()
                {
                    SubjectCd = "M",
                    SubjectName = "数学",
                    Courses = new List<CoursesMasterCourseInfo>()
                    {
                        new CoursesMasterCourseInfo()
                        {
                            // The "M" subject is the one GetUnitsDummy sends to the all-clear
                            // branch, whichever of its courses is requested.
                            CourseCd = "M1",
                            CourseName = "数学1",
                            MonthlyGoal = 0,
                            FinalGoal = 0
                        },
                        new CoursesMasterCourseInfo()
                        {
                            CourseCd = "M2",
                            CourseName = "数学2",
                            MonthlyGoal = 0,
                            FinalGoal = 0
                        }
                    }
                },
                new CoursesMasterSubjectInfo()
                {
                    SubjectCd = "J",
                    SubjectName = "国語",
                    Courses = new List<CoursesMasterCourseInfo>()
                    {
                        new CoursesMasterCourseInfo()
                        {
                            // Subject "J" holds three courses, the most of any subject, so its
                            // half-clear units can be requested with "J1", "J2" or "J3".
                            CourseCd = "J1",
                            CourseName = "現代文",
                            MonthlyGoal = 0,
                            FinalGoal = 0
                        },
                        new CoursesMasterCourseInfo()
                        {
                            CourseCd = "J2",
                            CourseName = "古文",
                            MonthlyGoal = 0,
                            FinalGoal = 0
                        },
                        new CoursesMasterCourseInfo()
                        {
                            CourseCd = "J3",
                            CourseName = "漢文",
                            MonthlyGoal = 0,
                            FinalGoal = 0
                        }
                    }
                },
                new CoursesMasterSubjectInfo()
                {
                    SubjectCd = "R",
                    SubjectName = "理科",
                    Courses = new List<CoursesMasterCourseInfo>()
                    {
                        new CoursesMasterCourseInfo()
                        {
                            // Course codes only have to be unique within their subject, because
                            // GetUnitsDummy searches the courses of the matched subject only.
                            CourseCd = "R1",
                            CourseName = "物理",
                            MonthlyGoal = 0,
                            FinalGoal = 0
                        },
                        new CoursesMasterCourseInfo()
                        {
                            CourseCd = "R2",
                            CourseName = "化学",
                            MonthlyGoal = 0,
                            FinalGoal = 0
                        }
                    }
                },
                new CoursesMasterSubjectInfo()
                {
                    SubjectCd = "S",
                    SubjectName = "社会",
                    Courses = new List<CoursesMasterCourseInfo>()
                    {
                        new CoursesMasterCourseInfo()
                        {
                            // The course names are used as written in unit names, for example "社会
                            // 現代社会 単元-1".
                            CourseCd = "S1",
                            CourseName = "現代社会",
                            MonthlyGoal = 0,
                            FinalGoal = 0
                        },
                        new CoursesMasterCourseInfo()
                        {
                            CourseCd = "S2",
                            CourseName = "倫理・政経",
                            MonthlyGoal = 0,
                            FinalGoal = 0
                        }
                    }
                },
                new CoursesMasterSubjectInfo()
                {
                    SubjectCd = "J",
                    SubjectName = "情報",
                    Courses = new List<CoursesMasterCourseInfo>()
                    {
                        new CoursesMasterCourseInfo()
                        {
                            // Find in GetUnitsDummy returns the first subject whose code matches,
                            // in list order. A request for "J" therefore resolves to the earlier
                            // "J" entry, and this subject's course list is not searched.
                            CourseCd = "J1",
                            CourseName = "情報",
                            MonthlyGoal = 0,
                            FinalGoal = 0
                        }
                    }
                },
            };
        }

        /// <summary>
        /// Precondition: request.SubjectCd must match a subject in the master and request.CourseCd
        /// must match a course of that subject. If either lookup fails, Find returns null and the
        /// next dereference throws NullReferenceException. In every branch the codes are echoed
        /// from the request and the names come from the master, while the goals and the unit
        /// generator depend on the subject code.
        /// </summary>
        public static GetUnitsApiResponse GetUnitsDummy(GetUnitsApiRequest request)
        {
            // Find scans in list order and stops at the first match.
            var subject = GetCoursesDummy().Find(x => x.SubjectCd.Equals(request.SubjectCd));
            // Searches only the matched subject's own courses, so a valid course code from another
            // subject gives null here.
            var course = subject.Courses.Find(x => x.CourseCd.Equals(request.CourseCd));

            // 数学なら100％
            if (string.Equals(subject.SubjectCd, "M")) return new GetUnitsApiResponse()
            {
                SubjectCd = request.SubjectCd,
                SubjectName = subject.SubjectName,
                CourseCd = request.CourseCd,
                CourseName = course.CourseName,
                MonthlyGoal = 10,
                FinalGoal = 80,
                Units = GenerateUnitsDummy_AllClear(request, subject.SubjectName, course.CourseName)
            };

            // Subject "J" gets goals 50 and 100 and two units built from the half-clear subunit
            // set. This branch is tested after "M", and the two codes cannot both match.
            if (string.Equals(subject.SubjectCd, "J")) return new GetUnitsApiResponse()
            {
                SubjectCd = request.SubjectCd,
                SubjectName = subject.SubjectName,
                CourseCd = request.CourseCd,
                CourseName = course.CourseName,
                MonthlyGoal = 50,
                FinalGoal = 100,
                Units = GenerateUnitsDummy_HalfClear(request, subject.SubjectName, course.CourseName)
            };

            // Any other subject code falls through to this branch. For example, "E"/"E1" gets
            // goals 30 and 80 and the four-unit mixed list.
            return new GetUnitsApiResponse()
            {
                SubjectCd = request.SubjectCd,
                SubjectName = subject.SubjectName,
                CourseCd = request.CourseCd,
                CourseName = course.CourseName,
                MonthlyGoal = 30,
                FinalGoal = 80,
                Units = GenerateUnitsDummy(request, subject.SubjectName, course.CourseName)
            };
        }

        /// <summary>
        /// Builds four units so that one response shows every progress state. Units 01 and 03 use
        /// the mixed subunit set, unit 02 uses the all-clear set and unit 04 uses the not-attempted
        /// set. Each unit code is subject code + course code + a two-digit index. That code, and
        /// the unit name without any trailing label, become the prefixes for subunit codes and
        /// names.
        /// </summary>
        public static List<UnitInfo> GenerateUnitsDummy(GetUnitsApiRequest request, string subjectName, string courseName)
        {
            // The list order fixes the unit order in the response: 01 to 04.
            var list = new List<UnitInfo>();

            list.Add(new UnitInfo()
            {
                UnitCd = $"{request.SubjectCd}{request.CourseCd}01",
                UnitName = $"{subjectName} {courseName} 単元-1",
                Subunits = GenerateSubunitsDummy(request, $"{request.SubjectCd}{request.CourseCd}01", $"{subjectName} {courseName} 単元-1")
            });

            // The label at the end of UnitName is not passed down, so the subunit names of this
            // unit start with the plain "単元-2" name.
            list.Add(new UnitInfo()
            {
                UnitCd = $"{request.SubjectCd}{request.CourseCd}02",
                UnitName = $"{subjectName} {courseName} 単元-2 全てクリア",
                Subunits = GenerateSubunitsDummy_AllClear(request, $"{request.SubjectCd}{request.CourseCd}02", $"{subjectName} {courseName} 単元-2")
            });

            list.Add(new UnitInfo()
            {
                UnitCd = $"{request.SubjectCd}{request.CourseCd}03",
                UnitName = $"{subjectName} {courseName} 単元-3",
                Subunits = GenerateSubunitsDummy(request, $"{request.SubjectCd}{request.CourseCd}03", $"{subjectName} {courseName} 単元-3")
            });

            // Unit 04 is the only unit in this list whose subunits all have zero counts and
            // CompleteFlg 0.
            list.Add(new UnitInfo()
            {
                UnitCd = $"{request.SubjectCd}{request.CourseCd}04",
                UnitName = $"{subjectName} {courseName} 単元-4 全て未取組",
                Subunits = GenerateSubunitsDummy_AllUnDone(request, $"{request.SubjectCd}{request.CourseCd}04", $"{subjectName} {courseName} 単元-4")
            });

            return list;
        }
        /// <summary>
        /// Two units, both filled from the all-clear subunit set. GetUnitsDummy uses this for
        /// subject "M". Codes follow the same pattern, for example "MM101" and "MM102" for course
        /// "M1".
        /// </summary>
        public static List<UnitInfo> GenerateUnitsDummy_AllClear(GetUnitsApiRequest request, string subjectName, string courseName)
        {
            var list = new List<UnitInfo>();

            list.Add(new UnitInfo()
            {
                UnitCd = $"{request.SubjectCd}{request.CourseCd}01",
                UnitName = $"{subjectName} {courseName} 単元-1",
                Subunits = GenerateSubunitsDummy_AllClear(request, $"{request.SubjectCd}{request.CourseCd}01", $"{subjectName} {courseName} 単元-1")
            });

            list.Add(new UnitInfo()
            {
                UnitCd = $"{request.SubjectCd}{request.CourseCd}02",
                UnitName = $"{subjectName} {courseName} 単元-2",
                Subunits = GenerateSubunitsDummy_AllClear(request, $"{request.SubjectCd}{request.CourseCd}02", $"{subjectName} {courseName} 単元-2")
            });

            return list;
        }

        /// <summary>
        /// Two units, both filled from the half-clear subunit set. GetUnitsDummy uses this for
        /// subject "J".
        /// </summary>
        public static List<UnitInfo> GenerateUnitsDummy_HalfClear(GetUnitsApiRequest request, string subjectName, string courseName)
        {
            var list = new List<UnitInfo>();

            list.Add(new UnitInfo()
            {
                UnitCd = $"{request.SubjectCd}{request.CourseCd}01",
                UnitName = $"{subjectName} {courseName} 単元-1",
                Subunits = GenerateSubunitsDummy_HalfClear(request, $"{request.SubjectCd}{request.CourseCd}01", $"{subjectName} {courseName} 単元-1")
            });

            list.Add(new UnitInfo()
            {
                UnitCd = $"{request.SubjectCd}{request.CourseCd}02",
                UnitName = $"{subjectName} {courseName} 単元-2",
                Subunits = GenerateSubunitsDummy_HalfClear(request, $"{request.SubjectCd}{request.CourseCd}02", $"{subjectName} {courseName} 単元-2")
            });

            return list;
        }


        /// <summary>
        /// Three subunits with different progress. Subunit 001 has all counts zero and no
        /// LastDoneDate, 002 has 6 of 10 correct with CompleteFlg 0, and 003 has 10 of 10 correct
        /// with CompleteFlg 1 and a ComplateDate. Each subunit code appends a three-digit index to
        /// unitCd, for example "EE101" becomes "EE101001".
        /// </summary>
        public static List<SubunitInfo> GenerateSubunitsDummy(GetUnitsApiRequest request, string unitCd, string unitName)
        {
            var list = new List<SubunitInfo>();

            list.Add(new SubunitInfo()
            { 
                SubunitCd = $"{unitCd}001"
                , SubunitName = $"{unitName} 小単元-1"
                , QuestionCount = 10
                , CorrectCount = 0
                , TimeUpCount = 0
                , AnxietyCount = 0
                , ClearCount = 0
                , LastDoneDate = null
                , CompleteFlg = 0
                , ComplateDate = null
            });

            // The partial case: 6 correct, 3 time-ups, 2 anxiety marks and 1 clear out of 10
            // questions, with a LastDoneDate but no completion date.
            list.Add(new SubunitInfo()
            {
                SubunitCd = $"{unitCd}002"
                , SubunitName = $"{unitName} 小単元-2"
                , QuestionCount = 10
                , CorrectCount = 6
                , TimeUpCount = 3
                , AnxietyCount = 2
                , ClearCount = 1
                , LastDoneDate = "2023-09-20"
                , CompleteFlg = 0
                , ComplateDate = null
            });

            // The finished case: CorrectCount and ClearCount both equal QuestionCount (10), and
            // LastDoneDate equals ComplateDate.
            list.Add(new SubunitInfo()
            {
                SubunitCd = $"{unitCd}003"
                , SubunitName = $"{unitName} 小単元-3"
                , QuestionCount = 10
                , CorrectCount = 10
                , TimeUpCount = 0
                , AnxietyCount = 0
                , ClearCount = 10
                , LastDoneDate = "2023-09-21"
                , CompleteFlg = 1
                , ComplateDate = "2023-09-21"
            });

            return list;
        }
        /// <summary>
        /// All three subunits have 10 of 10 correct, ClearCount 10 and CompleteFlg 1. The first two
        /// take today's date as ComplateDate and the third keeps a fixed date string.
        /// </summary>
        public static List<SubunitInfo> GenerateSubunitsDummy_AllClear(GetUnitsApiRequest request, string unitCd, string unitName)
        {
            var list = new List<SubunitInfo>();

            // DateTime.Now.ToString("yyyy-MM-dd") formats the local current date in the same shape
            // as the fixed date strings, so this value changes each day.
            list.Add(new SubunitInfo()
            {
                SubunitCd = $"{unitCd}001"
                , SubunitName = $"{unitName} 小単元-1"
                , QuestionCount = 10
                , CorrectCount = 10
                , TimeUpCount = 0
                , AnxietyCount = 0
                , ClearCount = 10
                , LastDoneDate = "2023-09-20"
                , CompleteFlg = 1
                , ComplateDate = DateTime.Now.ToString("yyyy-MM-dd")
            });

            list.Add(new SubunitInfo()
            {
                SubunitCd = $"{unitCd}002"
                , SubunitName = $"{unitName} 小単元-2"
                , QuestionCount = 10
                , CorrectCount = 10
                , TimeUpCount = 0
                , AnxietyCount = 0
                , ClearCount = 10
                , LastDoneDate = "2023-09-20"
                , CompleteFlg = 1
                , ComplateDate = DateTime.Now.ToString("yyyy-MM-dd")
            });

            list.Add(new SubunitInfo()
            {
                SubunitCd = $"{unitCd}003"
                , SubunitName = $"{unitName} 小単元-3"
                , QuestionCount = 10
                , CorrectCount = 10
                , TimeUpCount = 0
                , AnxietyCount = 0
                , ClearCount = 10
                , LastDoneDate = "2023-09-21"
                , CompleteFlg = 1
                , ComplateDate = "2023-09-21"
            });

            return list;
        }

        /// <summary>
        /// Three subunits with every count zero, CompleteFlg 0 and a null LastDoneDate. Their names
        /// use a label different from the other subunit sets. The first two ComplateDate values
        /// come from the local clock and the third is a fixed string.
        /// </summary>
        public static List<SubunitInfo> GenerateSubunitsDummy_AllUnDone(GetUnitsApiRequest request, string unitCd, string unitName)
        {
            var list = new List<SubunitInfo>();

            list.Add(new SubunitInfo()
            {
                SubunitCd = $"{unitCd}001"
                , SubunitName = $"{unitName} 未取組小単元-1"
                , QuestionCount = 10
                , CorrectCount = 0
                , TimeUpCount = 0
                , AnxietyCount = 0
                , ClearCount = 0
                , LastDoneDate = null
                , CompleteFlg = 0
                , ComplateDate = DateTime.Now.ToString("yyyy-MM-dd")
            });

            list.Add(new SubunitInfo()
            {
                SubunitCd = $"{unitCd}002"
                , SubunitName = $"{unitName} 未取組小単元-2"
                , QuestionCount = 10
                , CorrectCount = 0
                , TimeUpCount = 0
                , AnxietyCount = 0
                , ClearCount = 0
                , LastDoneDate = null
                , CompleteFlg = 0
                , ComplateDate = DateTime.Now.ToString("yyyy-MM-dd")
            });

            list.Add(new SubunitInfo()
            {
                SubunitCd = $"{unitCd}003"
                , SubunitName = $"{unitName} 未取組小単元-3"
                , QuestionCount = 10
                , CorrectCount = 0
                , TimeUpCount = 0
                , AnxietyCount = 0
                , ClearCount = 0
                , LastDoneDate = null
                , CompleteFlg = 0
                , ComplateDate = "2023-09-21"
            });

            return list;
        }

        /// <summary>
        /// CorrectCount and ClearCount rise through 0, 5 and 10 out of 10 across the three
        /// subunits, while CompleteFlg is 1 on all three. The first two ComplateDate values are
        /// today's local date.
        /// </summary>
        public static List<SubunitInfo> GenerateSubunitsDummy_HalfClear(GetUnitsApiRequest request, string unitCd, string unitName)
        {
            var list = new List<SubunitInfo>();

            list.Add(new SubunitInfo()
            {
                SubunitCd = $"{unitCd}001"
                , SubunitName = $"{unitName} 小単元-1"
                , QuestionCount = 10
                , CorrectCount = 0
                , TimeUpCount = 0
                , AnxietyCount = 0
                , ClearCount = 0
                , LastDoneDate = "2023-09-20"
                , CompleteFlg = 1
                , ComplateDate = DateTime.Now.ToString("yyyy-MM-dd")
            });

            // The middle step: 5 of 10 correct with ClearCount also 5 and no time-ups or anxiety
            // marks.
            list.Add(new SubunitInfo()
            {
                SubunitCd = $"{unitCd}002"
                , SubunitName = $"{unitName} 小単元-2"
                , QuestionCount = 10
                , CorrectCount = 5
                , TimeUpCount = 0
                , AnxietyCount = 0
                , ClearCount = 5
                , LastDoneDate = "2023-09-20"
                , CompleteFlg = 1
                , ComplateDate = DateTime.Now.ToString("yyyy-MM-dd")
            });

            list.Add(new SubunitInfo()
            {
                SubunitCd = $"{unitCd}003"
                , SubunitName = $"{unitName} 小単元-3"
                , QuestionCount = 10
                , CorrectCount = 10
                , TimeUpCount = 0
                , AnxietyCount = 0
                , ClearCount = 10
                , LastDoneDate = "2023-09-21"
                , CompleteFlg = 1
                , ComplateDate = "2023-09-21"
            });

            return list;
        }

        /// <summary>
        /// Returns one fixed home-screen response and does not read the request. The summary counts
        /// are fixed numbers and BreakSubunitExists is the string "1". NextUnit and the three
        /// ReviewUnits carry names and course codes, but their subject, unit and subunit codes and
        /// LastDoneDate are empty strings.
        /// </summary>
        public static GetHomeInfoApiResponse GetHomeInfoDummy(GetHomeInfoApiRequest request)
        {
            var response = new GetHomeInfoApiResponse()
            {
                Summary = new HomeInfoSummary()
                {
                    LearningDayCount = 9999,
                    LearningQuestionCount = 999999
                },
                BreakSubunitExists = "1",
                NextUnit = new SubunitDisplayInfo()
                {
                    SubjectCd = "",
                    SubjectName = "英語",
                    CourseCd = "ET",
                    CourseName = "英単語",
                    UnitCd = "",
                    UnitName = "単元1",
                    SubunitCd = "",
                    SubunitName = "英単語-単元1-小単元1",
                    QuestionNum = 10,
                    CorrectCount = 7,
                    TimeUpCount = 3,
                    AnxietyCount = 2,
                    ClearCount = 2,
                    LastDoneDate = ""
                },
                ReviewUnits = new List<SubunitDisplayInfo>()
                {
                    new SubunitDisplayInfo()
                    {
                        // All three review entries share the same counts (7 correct, 3 time-ups, 2
                        // anxiety, 2 clears of 10 questions); only the names and course codes
                        // differ. The third entry has a much longer subunit name than the others.
                        SubjectCd = "",
                        SubjectName = "数学",
                        CourseCd = "MT",
                        CourseName = "数学1",
                        UnitCd = "",
                        UnitName = "単元1",
                        SubunitCd = "",
                        SubunitName = "数学1-単元1-小単元1",
                        QuestionNum = 10,
                        CorrectCount = 7,
                        TimeUpCount = 3,
                        AnxietyCount = 2,
                        ClearCount = 2,
                        LastDoneDate = ""
                    },
                    new SubunitDisplayInfo()
                     {
                        SubjectCd = "",
                        SubjectName = "国語",
                        CourseCd = "JT",
                        CourseName = "現代文",
                        UnitCd = "",
                        UnitName = "単元1",
                        SubunitCd = "",
                        SubunitName = "現代文-単元1-小単元1",
                        QuestionNum = 10,
                        CorrectCount = 7,
                        TimeUpCount = 3,
                        AnxietyCount = 2,
                        ClearCount = 2,
                        LastDoneDate = ""
                    },
                    new SubunitDisplayInfo()
                     {
                        SubjectCd = "",
                        SubjectName = "理科",
                        CourseCd = "RT",
                        CourseName = "物理",
                        UnitCd = "",
                        UnitName = "単元1",
                        SubunitCd = "",
                        SubunitName = "小単元の最大文字数は２２文字らしいあああああ",
                        QuestionNum = 10,
                        CorrectCount = 7,
                        TimeUpCount = 3,
                        AnxietyCount = 2,
                        ClearCount = 2,
                        LastDoneDate = ""
                    }
                }
            };

            return response;
        }




        /// <summary>
        /// Returns one fixed user-info response and does not read the request. Only UnivShortName,
        /// CourseCd and BunriCd carry values. The other university fields are empty strings, and
        /// StudyCastInfo is created with no properties set.
        /// </summary>
        public static GetUserInfoApiResponse GetUserInfoDummy(GetUserInfoApiRequest request)
        {
            var response = new GetUserInfoApiResponse()
            {
                Settings = new UserInfoMaster()
                {
                    UnivInfo = new UserInfoMasterUnivInfo()
                    {
                        UnivVer = "",
                        UnivCd = "",
                        UnivShortName = "大阪大学",
                        GakubuCd = "",
                        GakubuShortName = ""
                    },
                    CourseCd = "5",
                    BunriCd = "2",
                    StudyCastInfo = new UserInfoMasterStudyCastInfo()
                    {
                    }
                }
            };

            return response;
        }

    }
}
