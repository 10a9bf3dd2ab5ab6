/// <summary>
/// Head tag values 0 to 14 with protobuf schema names; the C# members drop the HeroHeadTag_ prefix
/// those names carry, and the numbers are what protobuf binary sends, so they must stay fixed.
/// </summary>
public enum HeroHeadTag
{
    /// <summary>
    /// NoneTag is 0 and so default(HeroHeadTag); an unset tag reads as NoneTag.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("HeroHeadTag_NoneTag")]
    NoneTag = 0, 
    [Google.Protobuf.Reflection.OriginalName("HeroHeadTag_Dialog")]
    Dialog = 1, 
    [Google.Protobuf.Reflection.OriginalName("HeroHeadTag_DialogSmithy")]
    DialogSmithy = 2, 
    [Google.Protobuf.Reflection.OriginalName("HeroHeadTag_DialogClothing")]
    DialogClothing = 3, 
    [Google.Protobuf.Reflection.OriginalName("HeroHeadTag_DialogGrocery")]
    DialogGrocery = 4, 
    [Google.Protobuf.Reflection.OriginalName("HeroHeadTag_DialogHospital")]
    DialogHospital = 5, 
    [Google.Protobuf.Reflection.OriginalName("HeroHeadTag_Collect")]
    Collect = 6, 
    [Google.Protobuf.Reflection.OriginalName("HeroHeadTag_Visit")]
    Visit = 7, 
    /// <summary>
    /// Each AndStage or AndRob member is a separate value, not a flag combination: VisitAndStage is
    /// 8, not Visit 7 combined with anything.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("HeroHeadTag_VisitAndStage")]
    VisitAndStage = 8, 
    [Google.Protobuf.Reflection.OriginalName("HeroHeadTag_Leave")]
    Leave = 9, 
    [Google.Protobuf.Reflection.OriginalName("HeroHeadTag_LeaveAndStage")]
    LeaveAndStage = 10, 
    [Google.Protobuf.Reflection.OriginalName("HeroHeadTag_Camp")]
    Camp = 11, 
    [Google.Protobuf.Reflection.OriginalName("HeroHeadTag_CampAndRob")]
    CampAndRob = 12, 
    [Google.Protobuf.Reflection.OriginalName("HeroHeadTag_Pub")]
    Pub = 13, 
    [Google.Protobuf.Reflection.OriginalName("HeroHeadTag_Task")]
    Task = 14,
}
