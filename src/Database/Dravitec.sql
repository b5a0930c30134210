-- Dravitec database: creates every table and column the program reads or writes,
-- with the defaults it relies on, and the rows it needs to find (Form, Section, DBInfo).
-- The DRAVITEC_* norm and text tables are created empty: their contents are the publisher's data.
-- Run against an empty database named Dravitec (collation SQL_Latin1_General_CP1_CI_AS).

CREATE TABLE Client (
    ClientID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AlternateClientID NVARCHAR(50) NULL,
    FirstName NVARCHAR(50) NULL,
    MiddleInitial NVARCHAR(5) NULL,
    LastName NVARCHAR(50) NULL,
    Gender NVARCHAR(20) NULL,
    DateOfBirth DATETIME NOT NULL,
    Ethnicity NVARCHAR(100) NULL,
    [Language] NVARCHAR(100) NULL,
    Email NVARCHAR(100) NULL,
    IsActive BIT NOT NULL DEFAULT 1,
    CreatedDate DATETIME NOT NULL DEFAULT GETDATE(),
    LastUpdatedDate DATETIME NULL
)
GO

CREATE TABLE ClientNote (
    ClientNoteID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ClientID INT NOT NULL REFERENCES Client (ClientID) ON DELETE CASCADE,
    Note NVARCHAR(MAX) NULL,
    LastUpdatedDate DATETIME NOT NULL DEFAULT GETDATE()
)
GO

CREATE TABLE Administration (
    AdministrationID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ClientID INT NOT NULL REFERENCES Client (ClientID) ON DELETE CASCADE,
    [Status] NVARCHAR(20) NULL,
    Title NVARCHAR(50) NULL,
    [Description] NVARCHAR(150) NULL,
    DateCreated DATETIME NOT NULL DEFAULT GETDATE(),
    DateUpdated DATETIME NULL
)
GO

CREATE TABLE Form (
    FormID NVARCHAR(10) NOT NULL PRIMARY KEY,
    FormName NVARCHAR(100) NOT NULL,
    MinimumAge INT NOT NULL
)
GO

CREATE TABLE AdministrationForm (
    AdministrationFormID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AdministrationID INT NOT NULL REFERENCES Administration (AdministrationID) ON DELETE CASCADE,
    FormID NVARCHAR(10) NOT NULL REFERENCES Form (FormID),
    Title NVARCHAR(100) NULL,
    AssessmentDate DATETIME NULL,
    EducationInYears INT NULL,
    Occupation NVARCHAR(100) NULL,
    EmploymentStatus NVARCHAR(50) NULL,
    EmploymentStatusDescription NVARCHAR(100) NULL,
    DisablingCondition BIT NULL,
    DisablingConditionDescription NVARCHAR(250) NULL,
    Grade NVARCHAR(50) NULL,
    School NVARCHAR(100) NULL,
    City NVARCHAR(100) NULL,
    [State] NVARCHAR(50) NULL,
    RaterFirstName NVARCHAR(50) NULL,
    RaterLastName NVARCHAR(50) NULL,
    RaterAge INT NULL,
    NumberOfSiblingsAtHome NVARCHAR(20) NULL,
    RaterOccupation NVARCHAR(100) NULL,
    NumberOfYearsAsTeacher INT NULL,
    TeacherDurationToTheChild NVARCHAR(50) NULL,
    SubjectTeach NVARCHAR(100) NULL,
    RaterRelationshipToClient NVARCHAR(50) NULL,
    RaterRelationshipToClientDescription NVARCHAR(100) NULL,
    CommunicationScore INT NULL,
    CommunicationSkippedItems INT NULL,
    CommunicationGuessedItems INT NULL,
    CommunityUseScore INT NULL,
    CommunityUseSkippedItems INT NULL,
    CommunityUseGuessedItems INT NULL,
    FunctionalAcademicsScore INT NULL,
    FunctionalAcademicsSkippedItems INT NULL,
    FunctionalAcademicsGuessedItems INT NULL,
    HomeLivingScore INT NULL,
    HomeLivingSkippedItems INT NULL,
    HomeLivingGuessedItems INT NULL,
    HealthAndSafetyScore INT NULL,
    HealthAndSafetySkippedItems INT NULL,
    HealthAndSafetyGuessedItems INT NULL,
    LeisureScore INT NULL,
    LeisureSkippedItems INT NULL,
    LeisureGuessedItems INT NULL,
    SelfCareScore INT NULL,
    SelfCareSkippedItems INT NULL,
    SelfCareGuessedItems INT NULL,
    SelfDirectionScore INT NULL,
    SelfDirectionSkippedItems INT NULL,
    SelfDirectionGuessedItems INT NULL,
    SocialScore INT NULL,
    SocialSkippedItems INT NULL,
    SocialGuessedItems INT NULL,
    MotorScore INT NULL,
    MotorSkippedItems INT NULL,
    MotorGuessedItems INT NULL,
    [Status] NVARCHAR(20) NOT NULL DEFAULT 'InProgress',
    SignificanceLevel DECIMAL(5,2) NULL,
    ConfidenceInterval DECIMAL(5,2) NULL,
    ComparisonGroup NVARCHAR(20) NULL,
    ReasonForReferral NVARCHAR(MAX) NULL,
    AdditionalSummary NVARCHAR(MAX) NULL,
    SummaryAssessmentDate DATETIME NULL,
    FSIQ INT NULL,
    ComScaledScore INT NULL,
    CUScaledScore INT NULL,
    FAScaledScore INT NULL,
    HLSLScaledScore INT NULL,
    HSScaledScore INT NULL,
    LSScaledScore INT NULL,
    SCScaledScore INT NULL,
    SDScaledScore INT NULL,
    SocScaledScore INT NULL,
    WKMOScaledScore INT NULL,
    GACCompositeScore INT NULL,
    ConceptualCompositeScore INT NULL,
    SocialCompositeScore INT NULL,
    PracticalCompositeScore INT NULL,
    DateCreated DATETIME NOT NULL DEFAULT GETDATE(),
    DateUpdated DATETIME NULL DEFAULT GETDATE()
)
GO

CREATE TABLE ExceptionLog (
    ExceptionLogID INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Exception] NVARCHAR(MAX) NULL,
    ExceptionDate DATETIME NOT NULL DEFAULT GETDATE()
)
GO

CREATE TABLE DBInfo (
    DBVersion DECIMAL(5,2) NULL
)
GO

CREATE TABLE Section (
    SectionID NVARCHAR(30) NOT NULL PRIMARY KEY,
    SectionName NVARCHAR(50) NOT NULL
)
GO

CREATE TABLE DRAVITEC_ScaledScore (
    Form NVARCHAR(30) NOT NULL,
    AgeGroup NVARCHAR(20) NOT NULL,
    Scale NVARCHAR(10) NOT NULL,
    RawScore INT NOT NULL,
    ScaledScore INT NULL
)
GO

CREATE TABLE DRAVITEC_NORMS (
    Form NVARCHAR(30) NOT NULL,
    AgeGroup NVARCHAR(20) NOT NULL,
    GACDomainName NVARCHAR(60) NOT NULL,
    SumOfScaleScore INT NOT NULL,
    StandardScore INT NULL,
    Percentile NVARCHAR(10) NULL,
    CI90Description NVARCHAR(20) NULL,
    CI95Description NVARCHAR(20) NULL
)
GO

CREATE TABLE DRAVITEC_StrengthAndWeakness (
    Form NVARCHAR(30) NOT NULL,
    AgeGroup NVARCHAR(20) NOT NULL,
    ComparisonUsed NVARCHAR(10) NOT NULL,
    Scale NVARCHAR(10) NOT NULL,
    Significance DECIMAL(6,2) NULL,
    BaseRate5Percent DECIMAL(6,2) NULL,
    BaseRate15Percent DECIMAL(6,2) NULL
)
GO

CREATE TABLE DRAVITEC_DomainComparison (
    LookupType NVARCHAR(20) NOT NULL,
    Form NVARCHAR(30) NOT NULL,
    AgeGroup NVARCHAR(20) NULL,
    CONSOCriticalValue DECIMAL(6,2) NULL,
    CONPRCriticalValue DECIMAL(6,2) NULL,
    SOPRCriticalValue DECIMAL(6,2) NULL,
    CONgtSOBaseRate15 DECIMAL(6,2) NULL,
    CONgtSOBaseRate5 DECIMAL(6,2) NULL,
    CONltSOBaseRate15 DECIMAL(6,2) NULL,
    CONltSOBaseRate5 DECIMAL(6,2) NULL,
    CONgtPRBaseRate15 DECIMAL(6,2) NULL,
    CONgtPRBaseRate5 DECIMAL(6,2) NULL,
    CONltPRBaseRate15 DECIMAL(6,2) NULL,
    CONltPRBaseRate5 DECIMAL(6,2) NULL,
    SOgtPRBaseRate15 DECIMAL(6,2) NULL,
    SOgtPRBaseRate5 DECIMAL(6,2) NULL,
    SOltPRBaseRate15 DECIMAL(6,2) NULL,
    SOltPRBaseRate5 DECIMAL(6,2) NULL
)
GO

CREATE TABLE DRAVITEC_Scatter (
    Form NVARCHAR(30) NOT NULL,
    AgeGroup NVARCHAR(20) NULL,
    HighestScale NVARCHAR(10) NULL,
    LowestScale NVARCHAR(10) NULL,
    CriticalValue DECIMAL(6,2) NULL,
    GACBaseRate15 DECIMAL(6,2) NULL,
    GACBaseRate5 DECIMAL(6,2) NULL,
    CONBaseRate15 DECIMAL(6,2) NULL,
    CONBaseRate5 DECIMAL(6,2) NULL,
    SOBaseRate15 DECIMAL(6,2) NULL,
    SOBaseRate5 DECIMAL(6,2) NULL,
    PRBaseRate15 DECIMAL(6,2) NULL,
    PRBaseRate5 DECIMAL(6,2) NULL
)
GO

CREATE TABLE DRAVITEC_InterventionTips (
    Form NVARCHAR(30) NOT NULL,
    Scale NVARCHAR(10) NOT NULL,
    Section NVARCHAR(50) NOT NULL,
    ItemNo INT NOT NULL,
    ItemText NVARCHAR(MAX) NULL,
    InterventionTip NVARCHAR(MAX) NULL
)
GO

CREATE TABLE DRAVITEC_TipHeader (
    Form NVARCHAR(30) NOT NULL,
    Section NVARCHAR(50) NOT NULL,
    TipHeader NVARCHAR(MAX) NULL
)
GO

CREATE TABLE DRAVITEC_InterpretiveReport (
    Form NVARCHAR(30) NOT NULL,
    [Key] NVARCHAR(50) NOT NULL,
    [Value] NVARCHAR(MAX) NULL
)
GO

INSERT INTO DBInfo (DBVersion) VALUES (1.00)
GO

INSERT INTO Form (FormID, FormName, MinimumAge) VALUES
    ('PPC05', 'Parent/Primary Caregiver (Ages 0-5)', 0),
    ('TDP25', 'Teacher/Daycare Provider (Ages 2-5)', 2),
    ('P521', 'Parent (Ages 5-21)', 5),
    ('T521', 'Teacher (Ages 5-21)', 5),
    ('AdultO', 'Adult-Other (Ages 16-89)', 16),
    ('AdultS', 'Adult-Self (Ages 16-89)', 16)
GO

INSERT INTO Section (SectionID, SectionName) VALUES
    ('Communication', 'Communication'),
    ('CommunityUse', 'Community Use'),
    ('FunctionalAcademics', 'Functional Academics'),
    ('HomeLiving', 'Home Living'),
    ('HealthAndSafety', 'Health and Safety'),
    ('Leisure', 'Leisure'),
    ('SelfCare', 'Self-Care'),
    ('SelfDirection', 'Self-Direction'),
    ('Social', 'Social'),
    ('Work', 'Work')
GO
