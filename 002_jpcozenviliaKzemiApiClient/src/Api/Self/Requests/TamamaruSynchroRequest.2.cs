/*
 * Declares plain data shapes for JSON: a school record carrying lists of routine tests, practice
 * exams, verifications and communication schedules; a key/value extension record; and a diagnosis
 * result tree that nests university choices, exam subject details, assessments, strong/weak
 * subjects and advice. Every property is a public get/set auto-property tagged with
 * JsonPropertyName, so the camelCase wire names stay fixed even if a C# name is renamed. These
 * System.Text.Json attributes apply only when that serializer is used. No class holds logic or
 * constructors, so string, object and list properties start as null rather than empty.
 */
using System.Text.Json.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Self.Requests;

/// <summary>
/// Top-level school record; each of its four lists stays null when the JSON omits it, so code that
/// loops over RoutineTest, PracticeExams, Verifications or CourseCommunicationSchedules must check
/// for null first.
/// </summary>
public class TamamaruSynchroRequestSchool
{
    [JsonPropertyName("schoolCode")]
    public string SchoolCode { get; set; }

    [JsonPropertyName("schoolName")]
    public string SchoolName { get; set; }

    /// <summary>
    /// The wire name is kept as "ngk" exactly; the value is a free string with no format check
    /// here.
    /// </summary>
    [JsonPropertyName("ngk")]
    public string Ngk { get; set; }

    [JsonPropertyName("semester")]
    public string Semester { get; set; }

    /// <summary>
    /// The C# and JSON names are singular, but the value is a list: a JSON array is required, and a
    /// single object under this name fails to deserialize.
    /// </summary>
    [JsonPropertyName("routineTest")]
    public List<TamamaruSynchroRequestRoutineTest> RoutineTest { get; set; }

    [JsonPropertyName("practiceExams")]
    public List<TamamaruSynchroRequestPracticeExams> PracticeExams { get; set; }

    [JsonPropertyName("verifications")]
    public List<TamamaruSynchroRequestVerification> Verifications { get; set; }

    [JsonPropertyName("courseCommunicationSchedules")]
    public List<TamamaruSynchroRequestCourseCommunicationSchedule> CourseCommunicationSchedules { get; set; }
}

public class TamamaruSynchroRequestRoutineTest
{
    [JsonPropertyName("testNumber")]
    public string TestNumber { get; set; }

    /// <summary>
    /// Dates are carried as strings throughout these types, so nothing here parses or normalizes
    /// them; whatever text the sender writes is passed through verbatim, and format rules rest with
    /// the code that fills or reads it.
    /// </summary>
    [JsonPropertyName("startDate")]
    public string StartDate { get; set; }
}

/// <summary>
/// One exam entry despite the plural class name; the list of these lives on
/// TamamaruSynchroRequestSchool.PracticeExams.
/// </summary>
public class TamamaruSynchroRequestPracticeExams
{
    [JsonPropertyName("practiceExamsNumber")]
    public string PracticeExamsNumber { get; set; }

    [JsonPropertyName("practiceExamsDate")]
    public string PracticeExamsDate { get; set; }
}

public class TamamaruSynchroRequestVerification
{
    [JsonPropertyName("verificationType")]
    public string VerificationType { get; set; }

    [JsonPropertyName("verificationDate")]
    public string VerificationDate { get; set; }
}

public class TamamaruSynchroRequestCourseCommunicationSchedule
{
    [JsonPropertyName("courseCommunicationDate")]
    public string CourseCommunicationDate { get; set; }
}

/// <summary>
/// A record of AppliID, three keys and one value, all strings; the attribute keeps the lower-case
/// "appliID" on the wire while the C# property is AppliID.
/// </summary>
public class TamamaruSynchroRequestExtention
{
    [JsonPropertyName("appliID")]
    public string AppliID { get; set; }

    [JsonPropertyName("key1")]
    public string Key1 { get; set; }

    [JsonPropertyName("key2")]
    public string Key2 { get; set; }

    [JsonPropertyName("key3")]
    public string Key3 { get; set; }

    [JsonPropertyName("value")]
    public string Value { get; set; }
}

/// <summary>
/// Root of one diagnosis result: five single objects (choice, group, multiple-schools, assessment
/// and diagnosis) plus two lists of subject entries.
/// </summary>
public class DiagnosisResultInformation
{
    /// <summary>
    /// A non-nullable int: a missing property leaves 0, serialization always writes a number, and
    /// with System.Text.Json a JSON null here throws instead of binding. Compare Deviation, which
    /// is nullable.
    /// </summary>
    [JsonPropertyName("diagnosisResultHistoryNumber")]
    public int DiagnosisResultHistoryNumber { get; set; }

    [JsonPropertyName("diagnosisDayTime")]
    public string DiagnosisDayTime { get; set; }

    [JsonPropertyName("choiceUniversityInformation")]
    public ChoiceUniversityInformation ChoiceUniversityInformation { get; set; }

    [JsonPropertyName("choiceUniversityGroupInformation")]
    public ChoiceUniversityGroupInformation ChoiceUniversityGroupInformation { get; set; }

    [JsonPropertyName("applyMultipleSchoolsUniversityInformation")]
    public ApplyMultipleSchoolsUniversityInformation ApplyMultipleSchoolsUniversityInformation { get; set; }

    [JsonPropertyName("entranceExamSubjectDetailInformation")]
    public List<EntranceExamSubjectDetailInformation> EntranceExamSubjectDetailInformation { get; set; }

    [JsonPropertyName("assessmentInformation")]
    public AssessmentInformation AssessmentInformation { get; set; }

    [JsonPropertyName("strongWeakInformation")]
    public List<StrongWeakInformation> StrongWeakInformation { get; set; }

    [JsonPropertyName("diagnosisInformation")]
    public DiagnosisInformation DiagnosisInformation { get; set; }
}

/// <summary>
/// Sixteen string properties, mostly code/name pairs such as universityCode and universityName. The
/// first twelve match ApplyMultipleSchoolsUniversityInformation name for name, but the two classes
/// share no base type, so a change to one is not reflected in the other.
/// </summary>
public class ChoiceUniversityInformation
{
    [JsonPropertyName("choiceUniversityKubun")]
    public string ChoiceUniversityKubun { get; set; }

    [JsonPropertyName("choiceUniversityKubunName")]
    public string ChoiceUniversityKubunName { get; set; }

    [JsonPropertyName("universityCode")]
    public string UniversityCode { get; set; }

    [JsonPropertyName("universityName")]
    public string UniversityName { get; set; }

    [JsonPropertyName("departmentCode")]
    public string DepartmentCode { get; set; }

    [JsonPropertyName("departmentName")]
    public string DepartmentName { get; set; }

    [JsonPropertyName("gakkaCode")]
    public string GakkaCode { get; set; }

    [JsonPropertyName("gakkaName")]
    public string GakkaName { get; set; }

    [JsonPropertyName("scheduleKubun")]
    public string ScheduleKubun { get; set; }

    [JsonPropertyName("scheduleName")]
    public string ScheduleName { get; set; }

    [JsonPropertyName("methodKubun")]
    public string MethodKubun { get; set; }

    [JsonPropertyName("methodName")]
    public string MethodName { get; set; }

    /// <summary>
    /// The presence-or-absence values are strings, not bool, so JSON true or false literals fail to
    /// bind here under System.Text.Json defaults; only string tokens are accepted.
    /// </summary>
    [JsonPropertyName("recommendExaminationPresenceOrAbsence")]
    public string RecommendExaminationPresenceOrAbsence { get; set; }

    [JsonPropertyName("recommendExaminationPresenceOrAbsenceName")]
    public string RecommendExaminationPresenceOrAbsenceName { get; set; }

    [JsonPropertyName("applyMultipleSchoolsUniversityPresenceOrAbsence")]
    public string ApplyMultipleSchoolsUniversityPresenceOrAbsence { get; set; }

    [JsonPropertyName("applyMultipleSchoolsUniversityPresenceOrAbsenceName")]
    public string ApplyMultipleSchoolsUniversityPresenceOrAbsenceName { get; set; }
}

/// <summary>
/// Group-level data as four value/name pairs of strings; no pairing is enforced, so a value can
/// arrive without its name.
/// </summary>
public class ChoiceUniversityGroupInformation
{
    [JsonPropertyName("prefectureArea")]
    public string PrefectureArea { get; set; }

    [JsonPropertyName("prefectureAreaName")]
    public string PrefectureAreaName { get; set; }

    [JsonPropertyName("choiceUniversityGroupKubun")]
    public string ChoiceUniversityGroupKubun { get; set; }

    [JsonPropertyName("choiceUniversityGroupKubunName")]
    public string ChoiceUniversityGroupKubunName { get; set; }

    [JsonPropertyName("universityDifficultLevel")]
    public string UniversityDifficultLevel { get; set; }

    [JsonPropertyName("universityDifficultLevelName")]
    public string UniversityDifficultLevelName { get; set; }

    [JsonPropertyName("hopeCourse")]
    public string HopeCourse { get; set; }

    [JsonPropertyName("hopeCourseName")]
    public string HopeCourseName { get; set; }
}

/// <summary>
/// Uses the same twelve wire names as the first twelve of ChoiceUniversityInformation, without the
/// four presence-or-absence fields.
/// </summary>
public class ApplyMultipleSchoolsUniversityInformation
{
    [JsonPropertyName("choiceUniversityKubun")]
    public string ChoiceUniversityKubun { get; set; }

    [JsonPropertyName("choiceUniversityKubunName")]
    public string ChoiceUniversityKubunName { get; set; }

    [JsonPropertyName("universityCode")]
    public string UniversityCode { get; set; }

    [JsonPropertyName("universityName")]
    public string UniversityName { get; set; }

    [JsonPropertyName("departmentCode")]
    public string DepartmentCode { get; set; }

    [JsonPropertyName("departmentName")]
    public string DepartmentName { get; set; }

    [JsonPropertyName("gakkaCode")]
    public string GakkaCode { get; set; }

    [JsonPropertyName("gakkaName")]
    public string GakkaName { get; set; }

    [JsonPropertyName("scheduleKubun")]
    public string ScheduleKubun { get; set; }

    [JsonPropertyName("scheduleName")]
    public string ScheduleName { get; set; }

    [JsonPropertyName("methodKubun")]
    public string MethodKubun { get; set; }

    [JsonPropertyName("methodName")]
    public string MethodName { get; set; }
}

/// <summary>
/// A subject entry that holds its own list of detail rows, which gives a two-level array under
/// entranceExamSubjectDetailInformation.
/// </summary>
public class EntranceExamSubjectDetailInformation
{
    [JsonPropertyName("subjectCode")]
    public string SubjectCode { get; set; }

    [JsonPropertyName("subjectName")]
    public string SubjectName { get; set; }

    [JsonPropertyName("examinationSubjectDetailInformation")]
    public List<ExaminationSubjectDetailInformation> ExaminationSubjectDetailInformation { get; set; }
}

public class ExaminationSubjectDetailInformation
{
    [JsonPropertyName("subjectDetailCode")]
    public string SubjectDetailCode { get; set; }

    [JsonPropertyName("subjectDetailName")]
    public string SubjectDetailName { get; set; }

    /// <summary>
    /// Second-time test and center test each get the same triple of use flag, Kubun and Kubun name;
    /// the flags are strings, so their meaning is left to the reader of the data.
    /// </summary>
    [JsonPropertyName("secondTimeTestUseFlag")]
    public string SecondTimeTestUseFlag { get; set; }

    [JsonPropertyName("secondTimeTestMandatorySelectSubjectDetailKubun")]
    public string SecondTimeTestMandatorySelectSubjectDetailKubun { get; set; }

    [JsonPropertyName("secondTimeTestMandatorySelectSubjectDetailKubunName")]
    public string SecondTimeTestMandatorySelectSubjectDetailKubunName { get; set; }

    [JsonPropertyName("centerTestUseFlag")]
    public string CenterTestUseFlag { get; set; }

    [JsonPropertyName("centerTestMandatorySelectSubjectDetailKubun")]
    public string CenterTestMandatorySelectSubjectDetailKubun { get; set; }

    [JsonPropertyName("centerTestMandatorySelectSubjectDetailKubunName")]
    public string CenterTestMandatorySelectSubjectDetailKubunName { get; set; }
}

/// <summary>
/// Ten string fields in five code/name pairs, followed by one list of per-subject deviations.
/// </summary>
public class AssessmentInformation
{
    [JsonPropertyName("practiceExamsCategory")]
    public string PracticeExamsCategory { get; set; }

    [JsonPropertyName("practiceExamsCategoryName")]
    public string PracticeExamsCategoryName { get; set; }

    [JsonPropertyName("practiceExamsSynthesisJudge")]
    public string PracticeExamsSynthesisJudge { get; set; }

    [JsonPropertyName("practiceExamsSynthesisJudgeName")]
    public string PracticeExamsSynthesisJudgeName { get; set; }

    [JsonPropertyName("practiceExamsExecutionSchoolYearCode")]
    public string PracticeExamsExecutionSchoolYearCode { get; set; }

    [JsonPropertyName("practiceExamsExecutionSchoolYearCodeName")]
    public string PracticeExamsExecutionSchoolYearCodeName { get; set; }

    [JsonPropertyName("practiceExamsExecutionMm")]
    public string PracticeExamsExecutionMm { get; set; }

    [JsonPropertyName("practiceExamsExecutionMmName")]
    public string PracticeExamsExecutionMmName { get; set; }

    [JsonPropertyName("markDescriptionKubun")]
    public string MarkDescriptionKubun { get; set; }

    [JsonPropertyName("markDescriptionKubunName")]
    public string MarkDescriptionKubunName { get; set; }

    [JsonPropertyName("subjectAssessmentInformation")]
    public List<SubjectAssessmentInformation> SubjectAssessmentInformation { get; set; }
}

public class SubjectAssessmentInformation
{
    [JsonPropertyName("subjectCode")]
    public string SubjectCode { get; set; }

    [JsonPropertyName("subjectName")]
    public string SubjectName { get; set; }

    /// <summary>
    /// Nullable, unlike DiagnosisResultHistoryNumber: "deviation": 55 binds to 55, while null or an
    /// absent property gives null. A fractional number such as 55.5 fails to bind, since the type
    /// is an integer.
    /// </summary>
    [JsonPropertyName("deviation")]
    public int? Deviation { get; set; }
}

/// <summary>
/// Strong/weak data nests three levels: subject, then detail, then field. The subject and field
/// levels reuse the wire names strongWeak and strongWeakName in separate classes.
/// </summary>
public class StrongWeakInformation
{
    [JsonPropertyName("subjectCode")]
    public string SubjectCode { get; set; }

    [JsonPropertyName("displaySubjectName")]
    public string DisplaySubjectName { get; set; }

    [JsonPropertyName("strongWeak")]
    public string StrongWeak { get; set; }

    [JsonPropertyName("strongWeakName")]
    public string StrongWeakName { get; set; }

    [JsonPropertyName("strongWeakSubjectDetailInformation")]
    public List<StrongWeakSubjectDetailInformation> StrongWeakSubjectDetailInformation { get; set; }
}

public class StrongWeakSubjectDetailInformation
{
    [JsonPropertyName("displaySubjectDetailName")]
    public string DisplaySubjectDetailName { get; set; }

    [JsonPropertyName("strongWeakFieldInformation")]
    public List<StrongWeakFieldInformation> StrongWeakFieldInformation { get; set; }
}

public class StrongWeakFieldInformation
{
    [JsonPropertyName("fieldCode")]
    public string FieldCode { get; set; }

    [JsonPropertyName("fieldName")]
    public string FieldName { get; set; }

    [JsonPropertyName("strongWeak")]
    public string StrongWeak { get; set; }

    [JsonPropertyName("strongWeakName")]
    public string StrongWeakName { get; set; }
}

/// <summary>
/// The advice texts are single strings; the two lists hold per-subject course rows and
/// RecommendKarteInformation rows.
/// </summary>
public class DiagnosisInformation
{
    [JsonPropertyName("displayChoiceUniversityName")]
    public string DisplayChoiceUniversityName { get; set; }

    [JsonPropertyName("displayApplyMultipleSchoolsUniversityName")]
    public string DisplayApplyMultipleSchoolsUniversityName { get; set; }

    [JsonPropertyName("diagnosisAdviceAll")]
    public string DiagnosisAdviceAll { get; set; }

    [JsonPropertyName("diagnosisAdviceChoiceUniversitySubjectDetailCmn")]
    public string DiagnosisAdviceChoiceUniversitySubjectDetailCmn { get; set; }

    [JsonPropertyName("diagnosisAdviceChoiceUniversityEntranceExamSubjectDetail")]
    public string DiagnosisAdviceChoiceUniversityEntranceExamSubjectDetail { get; set; }

    [JsonPropertyName("diagnosisAdviceChoiceUniversityPrioritySubjectCountermeasure")]
    public string DiagnosisAdviceChoiceUniversityPrioritySubjectCountermeasure { get; set; }

    [JsonPropertyName("diagnosisAdviceEntranceExamSubjectPracticeExamsResult")]
    public string DiagnosisAdviceEntranceExamSubjectPracticeExamsResult { get; set; }

    [JsonPropertyName("courseDiagnosisInformation")]
    public List<CourseDiagnosisInformation> CourseDiagnosisInformation { get; set; }

    [JsonPropertyName("recommendKarteInformation")]
    public List<RecommendKarteInformation> RecommendKarteInformation { get; set; }
}

public class CourseDiagnosisInformation
{
    [JsonPropertyName("subjectCode")]
    public string SubjectCode { get; set; }

    [JsonPropertyName("subjectName")]
    public string SubjectName { get; set; }

    [JsonPropertyName("course")]
    public string Course { get; set; }

    [JsonPropertyName("courseName")]
    public string CourseName { get; set; }

    /// <summary>
    /// The ranking is a string, so sorting by it compares text: under ordinal order "10" comes
    /// before "2". Parse it first if numeric order is needed.
    /// </summary>
    [JsonPropertyName("priorityRanking")]
    public string PriorityRanking { get; set; }
}

public class RecommendKarteInformation
{
    [JsonPropertyName("subjectCode")]
    public string SubjectCode { get; set; }

    [JsonPropertyName("subjectName")]
    public string SubjectName { get; set; }

    /// <summary>
    /// The wire names categoryID and curriculumTypeID end in upper-case ID and match the C# names
    /// except for the first letter.
    /// </summary>
    [JsonPropertyName("categoryID")]
    public string CategoryID { get; set; }

    [JsonPropertyName("categoryName")]
    public string CategoryName { get; set; }

    [JsonPropertyName("curriculumTypeID")]
    public string CurriculumTypeID { get; set; }

    [JsonPropertyName("curriculumName")]
    public string CurriculumName { get; set; }

    /// <summary>
    /// A plain string; this type fixes no unit or format for it.
    /// </summary>
    [JsonPropertyName("approachStandardTime")]
    public string ApproachStandardTime { get; set; }

    [JsonPropertyName("priorityRanking")]
    public string PriorityRanking { get; set; }
}
