CREATE TABLE Log (
    ID TEXT PRIMARY KEY,
    fk_BaseLog TEXT NOT NULL,
    Title TEXT,
    Message TEXT,
    Source TEXT,
    StackTrace TEXT,
    Type INTEGER NOT NULL,
    ExceptionMessage TEXT,
    Deepness INTEGER NOT NULL,
    InsertDate DATETIME NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'))
);

CREATE TABLE Query (
    name TEXT PRIMARY KEY,
    Query TEXT NOT NULL
);

INSERT INTO Query (name, Query) VALUES
('INSERT_ErrorEntry', 'INSERT INTO Log (ID, fk_BaseLog, Title, Message, Source, StackTrace, Type, ExceptionMessage, Deepness) VALUES (@ID, @fk_BaseLog, @Title, @Message, @Source, @StackTrace, @Type, @ExceptionMessage, @Deepness);'),
('SELECT_Dependency', 'SELECT * FROM Log WHERE fk_BaseLog = @ID AND ID <> @ID ORDER BY InsertDate;'),
('SELECT_DistinctTitle', 'SELECT DISTINCT Title FROM Log ORDER BY Title;'),
('SELECT_LogOnID', 'SELECT * FROM Log WHERE ID = @ID;'),
('SELECT_LogSorted', 'SELECT * FROM Log ORDER BY InsertDate;'),
('SELECT_LogsBetweenDate', 'SELECT * FROM Log WHERE InsertDate BETWEEN @LowerThreshold AND @UpperThreshold ORDER BY InsertDate;'),
('SELECT_LogsByType', 'SELECT * FROM Log WHERE instr('','' || @Types || '','', '','' || Type || '','') > 0 ORDER BY InsertDate;'),
('SELECT_LogsOnExceptionMessageContains', 'SELECT * FROM Log WHERE ExceptionMessage LIKE @Value ORDER BY InsertDate;'),
('SELECT_LogsOnMessageContains', 'SELECT * FROM Log WHERE Message LIKE @Value ORDER BY InsertDate;'),
('SELECT_LogsOnTitleContains', 'SELECT * FROM Log WHERE Title LIKE @Value ORDER BY InsertDate;'),
('SELECT_Statistics', 'SELECT COUNT(*) AS LogCount, MIN(InsertDate) AS OldestLog, MAX(InsertDate) AS NewestLog FROM Log;');
