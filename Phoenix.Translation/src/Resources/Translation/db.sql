CREATE TABLE Language (
    ID INTEGER PRIMARY KEY,
    Abreviation TEXT NOT NULL UNIQUE,
    isActive BIT NOT NULL DEFAULT 0
);

INSERT INTO Language (ID, Abreviation, isActive) VALUES (0, 'FR', 1), (1, 'EN', 0), (2, 'ES', 0);

CREATE TABLE BaseText (
    ID INTEGER PRIMARY KEY,
    Value TEXT NOT NULL
);

CREATE TABLE TranslatedText (
    fk_BaseText INTEGER NOT NULL REFERENCES BaseText (ID),
    fk_Language INTEGER NOT NULL REFERENCES Language (ID),
    Value TEXT NOT NULL,
    PRIMARY KEY (fk_BaseText, fk_Language)
);

CREATE VIEW Translations AS
    SELECT BaseText.Value AS Value, TranslatedText.Value AS TranslatedValue
    FROM BaseText
    LEFT JOIN Language ON Language.isActive = 1
    LEFT JOIN TranslatedText ON TranslatedText.fk_BaseText = BaseText.ID AND TranslatedText.fk_Language = Language.ID;
