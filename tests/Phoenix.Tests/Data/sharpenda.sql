-- A small SharpendaII database in the SQLite form that the OleDb stand-in reads.
CREATE TABLE REPUTATION (id_Reputation INT, Label TEXT);
INSERT INTO REPUTATION VALUES (1, 'Friendly'), (2, '');

CREATE TABLE Honoraire (id_Honoraire INT, Type TEXT);
INSERT INTO Honoraire VALUES (1, 'Mutual'), (2, '');

CREATE TABLE Medecin (id_medecin INT, Prenom TEXT, Nom TEXT, Adresse TEXT, Ville TEXT, CodePostal TEXT, Telephone TEXT, Fax TEXT, MedecinTraitant BIT, Homeopathe BIT);
INSERT INTO Medecin VALUES (1, 'Ann', 'House', 'Main street 1', 'Namur', '5000', '081 11 11 11', '081 11 11 12', 1, 0),
    (2, 'Samuel', 'Hahnemann', NULL, NULL, NULL, NULL, NULL, 0, 1),
    (3, 'Cid', 'Other', NULL, 'Liege', NULL, NULL, NULL, 0, 0);

CREATE TABLE PATIENT (id_patient INT, Nom TEXT, Prenom TEXT, Lieu_Naissance TEXT, DateNaissance DATETIME, Adresse TEXT, Ville TEXT, Code_Postal TEXT,
    Telephone_Prive TEXT, Telephone_Professionel TEXT, Sexe TEXT, Mail TEXT, Prem_Consult DATETIME, Motif_1 TEXT, Motif_2 TEXT,
    id_Reputation INT, id_Honoraire INT, id_Medecin INT, id_Homeopathe INT, Derniere_MAJ DATETIME,
    FicheMedicale TEXT, FICHE_SUPPL_1 TEXT, FICHE_SUPPL_2 TEXT, FICHE_SUPPL_3 TEXT, FICHE_SUPPL_4 TEXT);
INSERT INTO PATIENT VALUES
    (10, 'DUPONT', 'Jean', 'Namur', '1970-05-06 00:00:00', 'Rue 2', 'Namur', '5000', '081 22', '081 23', 'm', 'jean@example.org', '2001-02-03 00:00:00', 'Back', 'ache',
        1, 1, 1, 2, '2020-01-02 00:00:00', 'Allergic to nuts', 'Second card', NULL, '', NULL),
    (11, 'MARTIN', 'Marie', NULL, '1985-07-08 00:00:00', 'Rue 3', 'Liege', '4000', NULL, NULL, 'F', NULL, '2010-01-01 00:00:00', 'Cough', NULL,
        2, NULL, 3, NULL, NULL, NULL, NULL, NULL, NULL, NULL);

CREATE TABLE RendezVous (id_Rdv INT, came_to_rdv BIT, a_paye BIT, Debut DATETIME, Fin DATETIME, Titre TEXT, Message TEXT, id_Patient INT);
INSERT INTO RendezVous VALUES (1, 1, 1, '2024-03-05 09:00:00', '2024-03-05 09:30:00', 'Checkup', 'First', 10),
    (2, 0, 0, '2024-03-06 10:00:00', '2024-03-06 10:30:00', 'Follow-up', NULL, 10),
    (3, NULL, NULL, '2024-03-07 11:00:00', NULL, 'Visit', NULL, 11);

CREATE TABLE Type_Medicament (id_Type INT, Type TEXT, Rmq TEXT);
INSERT INTO Type_Medicament VALUES (1, 'Granule', 'Homeopathic'), (2, 'Pill', NULL);

CREATE TABLE Medicament (id_Medicament INT, Nom TEXT, Rmq TEXT, id_Type INT);
INSERT INTO Medicament VALUES (1, 'Arnica', '5CH', 1), (2, 'Aspirin', NULL, 2);

CREATE TABLE Prescription (id_Prescription INT, Date_P DATETIME, Rmq TEXT, id_Medicament INT, id_Patient INT);
INSERT INTO Prescription VALUES (1, '2024-03-05 00:00:00', 'Three a day', 1, 10), (2, '2024-03-07 00:00:00', NULL, 2, 11);

CREATE TABLE Photo (id_Photo INT, Remarques TEXT, BinPic BLOB, Thumb BLOB, id_Patient INT);
INSERT INTO Photo VALUES (1, 'Face', X'0102', X'0304', 10), (2, NULL, X'0506', NULL, 11);
