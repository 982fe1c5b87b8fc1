-- Tables and stored procedures of the laboratory database, for MariaDB.

CREATE TABLE tbTestCategory (
  TestCatId INT AUTO_INCREMENT PRIMARY KEY,
  TestCatNm VARCHAR(100) NOT NULL
);

CREATE TABLE tbTestTypeMaster (
  TestTypeId INT AUTO_INCREMENT PRIMARY KEY,
  TestCatID INT NOT NULL REFERENCES tbTestCategory (TestCatId),
  TestTypeNm VARCHAR(100) NOT NULL
);

CREATE TABLE tbUnitMaster (
  UnitId INT AUTO_INCREMENT PRIMARY KEY,
  UnitNm VARCHAR(50) NOT NULL
);

CREATE TABLE tbDataType (
  DataTypeID INT AUTO_INCREMENT PRIMARY KEY,
  DataTypeNm VARCHAR(50) NOT NULL
);

-- Unit is a unit id, 0 for none. ParaDataType holds the text the page sends.
CREATE TABLE tbTestParaMaster (
  ParaID INT AUTO_INCREMENT PRIMARY KEY,
  ParaNm VARCHAR(100) NOT NULL,
  ParaNomenclature VARCHAR(100) NOT NULL DEFAULT '',
  ParaDescription VARCHAR(500) NOT NULL DEFAULT '',
  TestTypeID INT NOT NULL,
  Unit INT NOT NULL DEFAULT 0,
  ParaDataType VARCHAR(20) NOT NULL DEFAULT '',
  SetAsDefault BOOLEAN NOT NULL DEFAULT FALSE
);

-- A parameter with a result row is in use and cannot be deleted.
CREATE TABLE tbTestResult (
  ResultID INT AUTO_INCREMENT PRIMARY KEY,
  ParaID INT NOT NULL
);

CREATE TABLE tbAuditData (
  AuditID INT AUTO_INCREMENT PRIMARY KEY,
  UserId INT NOT NULL,
  ActionDate VARCHAR(20) NOT NULL,
  ActionCategory INT NOT NULL,
  RecordId INT NOT NULL,
  TableName VARCHAR(150) NOT NULL,
  ActionComment INT NOT NULL,
  Status VARCHAR(50) NOT NULL
);

DELIMITER //

-- Flags: 1 save, 2 list, 3 read one, 4 delete, 5 update. ResultId: save and update answer '1' on
-- success and save '2' for a name that its test type already has; delete answers '0' on success
-- and '1' for a parameter in use.
CREATE PROCEDURE sp_tbTestParaMaster(
  IN flag INT, IN ParaID INT, IN ParaNm VARCHAR(100), IN ParaNomenclature VARCHAR(100),
  IN ParaDescription VARCHAR(500), IN TestTypeID INT, IN Unit VARCHAR(20), IN ParaDataType VARCHAR(20),
  IN SetAsDefault TINYINT, OUT ResultId VARCHAR(150), OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
  IF flag = 1 THEN
    IF EXISTS (SELECT 1 FROM tbTestParaMaster p WHERE p.ParaNm = ParaNm AND p.TestTypeID = TestTypeID) THEN
      SET ResultId = '2';
    ELSE
      INSERT INTO tbTestParaMaster (ParaNm, ParaNomenclature, ParaDescription, TestTypeID, Unit, ParaDataType, SetAsDefault)
      VALUES (ParaNm, ParaNomenclature, ParaDescription, TestTypeID, Unit, ParaDataType, SetAsDefault);
      SET ResultId = '1', OutParaID = LAST_INSERT_ID(), OutParaTable = 'tbTestParaMaster';
    END IF;
  ELSEIF flag = 2 THEN
    SELECT p.ParaID, p.ParaNm, p.ParaNomenclature, p.TestTypeID, t.TestTypeNm, t.TestCatID, c.TestCatNm,
           u.UnitNm, d.DataTypeNm
    FROM tbTestParaMaster p
    JOIN tbTestTypeMaster t ON t.TestTypeId = p.TestTypeID
    JOIN tbTestCategory c ON c.TestCatId = t.TestCatID
    LEFT JOIN tbUnitMaster u ON u.UnitId = p.Unit
    LEFT JOIN tbDataType d ON CAST(d.DataTypeID AS CHAR) = p.ParaDataType
    ORDER BY p.ParaID DESC;
  ELSEIF flag = 3 THEN
    SELECT t.TestCatID, p.TestTypeID, p.ParaNm, p.ParaDescription, p.ParaNomenclature, p.Unit, p.ParaDataType,
           p.SetAsDefault
    FROM tbTestParaMaster p
    JOIN tbTestTypeMaster t ON t.TestTypeId = p.TestTypeID
    WHERE p.ParaID = ParaID;
  ELSEIF flag = 4 THEN
    IF EXISTS (SELECT 1 FROM tbTestResult r WHERE r.ParaID = ParaID) THEN
      SET ResultId = '1';
    ELSE
      DELETE FROM tbTestParaMaster WHERE tbTestParaMaster.ParaID = ParaID;
      SET ResultId = '0', OutParaID = ParaID, OutParaTable = 'tbTestParaMaster';
    END IF;
  ELSEIF flag = 5 THEN
    IF EXISTS (SELECT 1 FROM tbTestParaMaster p WHERE p.ParaID = ParaID) THEN
      UPDATE tbTestParaMaster p
      SET p.ParaNm = ParaNm, p.ParaNomenclature = ParaNomenclature, p.ParaDescription = ParaDescription,
          p.TestTypeID = TestTypeID, p.Unit = Unit, p.ParaDataType = ParaDataType, p.SetAsDefault = SetAsDefault
      WHERE p.ParaID = ParaID;
      SET ResultId = '1', OutParaID = ParaID, OutParaTable = 'tbTestParaMaster';
    ELSE
      SET ResultId = '0';
    END IF;
  END IF;
END //

CREATE PROCEDURE sp_tbTestCategory(
  IN flag INT, IN TestCatId INT, IN TestCatNm VARCHAR(100), IN TestCatDescription VARCHAR(500), IN Quantity INT,
  OUT ResultId VARCHAR(150), OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
  IF flag = 2 THEN
    SELECT c.TestCatId, c.TestCatNm FROM tbTestCategory c ORDER BY c.TestCatNm;
  END IF;
END //

-- Flag 2 lists every test type, flag 6 the types of TestCatID.
CREATE PROCEDURE sp_tbTestTypeMaster(
  IN flag INT, IN TestTypeId INT, IN TestCatID INT, IN TestTypeNm VARCHAR(100), IN TestTypeDescription VARCHAR(500),
  IN Observation VARCHAR(500), IN Remark VARCHAR(500),
  OUT ResultId VARCHAR(150), OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
  IF flag = 2 THEN
    SELECT t.TestTypeId, t.TestTypeNm FROM tbTestTypeMaster t ORDER BY t.TestTypeNm;
  ELSEIF flag = 6 THEN
    SELECT t.TestTypeId, t.TestTypeNm FROM tbTestTypeMaster t WHERE t.TestCatID = TestCatID ORDER BY t.TestTypeNm;
  END IF;
END //

CREATE PROCEDURE sp_tbUnitMaster(
  IN flag INT, IN UnitId INT, IN UnitNm VARCHAR(50), IN Description VARCHAR(500),
  OUT ResultId VARCHAR(150), OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
  IF flag = 2 THEN
    SELECT u.UnitId, u.UnitNm FROM tbUnitMaster u ORDER BY u.UnitId;
  END IF;
END //

CREATE PROCEDURE sp_tbDataType(
  IN flag INT, IN DataTypeID INT, IN DataTypeNm VARCHAR(50),
  OUT ResultId VARCHAR(150), OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
  IF flag = 2 THEN
    SELECT d.DataTypeID, d.DataTypeNm FROM tbDataType d ORDER BY d.DataTypeID;
  END IF;
END //

DELIMITER ;
