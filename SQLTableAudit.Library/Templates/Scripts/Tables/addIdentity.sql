/*{Header}*/
ALTER TABLE [@schemaname].[@tablename] ADD [@identitycolumnname] @isbigint IDENTITY(1, 1) NOT NULL;
