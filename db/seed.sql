-- A small data set: enough parameters for two pages of the grid, and Urea in use by a result.

INSERT INTO tbTestCategory (TestCatId, TestCatNm) VALUES (1, 'Haematology'), (2, 'Biochemistry'), (3, 'Serology');

INSERT INTO tbTestTypeMaster (TestTypeId, TestCatID, TestTypeNm) VALUES
  (1, 1, 'CBC'), (2, 1, 'ESR'), (3, 2, 'LFT'), (4, 2, 'KFT'), (5, 3, 'Widal');

INSERT INTO tbUnitMaster (UnitId, UnitNm) VALUES (1, 'g/dL'), (2, 'mg/dL'), (3, '%'), (4, 'mm/hr');

INSERT INTO tbDataType (DataTypeID, DataTypeNm) VALUES (1, 'Numeric'), (2, 'Text');

INSERT INTO tbTestParaMaster (ParaID, ParaNm, ParaNomenclature, ParaDescription, TestTypeID, Unit, ParaDataType, SetAsDefault) VALUES
  (1, 'Hb', 'Haemoglobin', 'Haemoglobin in blood', 1, 1, '1', TRUE),
  (2, 'WBC', 'Total leucocyte count', '', 1, 0, '1', FALSE),
  (3, 'RBC', 'Red cell count', '', 1, 0, '1', FALSE),
  (4, 'PCV', 'Packed cell volume', '', 1, 3, '1', FALSE),
  (5, 'Platelets', 'Platelet count', '', 1, 0, '1', FALSE),
  (6, 'ESR', 'Erythrocyte sedimentation rate', 'Westergren method', 2, 4, '1', TRUE),
  (7, 'SGOT', 'Aspartate aminotransferase', '', 3, 0, '1', FALSE),
  (8, 'SGPT', 'Alanine aminotransferase', '', 3, 0, '1', FALSE),
  (9, 'Bilirubin', 'Total bilirubin', '', 3, 2, '1', FALSE),
  (10, 'Urea', 'Blood urea', '', 4, 2, '1', FALSE),
  (11, 'Creatinine', 'Serum creatinine', '', 4, 2, '1', FALSE),
  (12, 'Uric Acid', 'Serum uric acid', '', 4, 2, '1', FALSE),
  (13, 'S. Typhi O', 'Salmonella typhi O antigen', '', 5, 0, '2', FALSE),
  (14, 'S. Typhi H', 'Salmonella typhi H antigen', '', 5, 0, '2', FALSE);

INSERT INTO tbTestResult (ParaID) VALUES (10);
